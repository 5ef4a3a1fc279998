/*
 * Shows spoken lines in a panel, typing each one character per fixed-update step, with an optional
 * speaker name. Say starts a line afresh and SayAdd appends to the line already shown; both first
 * stop any line still in progress, then start the Speaking coroutine, whose handle in speaking is
 * what isSpeaking and StopSpeaking test. Once a line is typed, the coroutine raises
 * isWaitingForUserInput and waits until other code clears that flag or a new call stops it. The
 * last instance to wake is kept in instance for other scripts to reach.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class DialogueSystem : MonoBehaviour
{
    public static DialogueSystem instance;

    [System.Serializable]
    public class ELEMENTS
    {
        public GameObject speechPanel;
        public TextMeshProUGUI speakerNameText;
        public TextMeshProUGUI speechText;
    }

    public ELEMENTS elements;

    public GameObject speechPanel => elements.speechPanel;
    public TextMeshProUGUI speakerNameText => elements.speakerNameText;
    public TextMeshProUGUI speechText => elements.speechText;

    public string targetSpeech = "";

    [HideInInspector] public bool isWaitingForUserInput = false;

    Coroutine speaking = null;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        speechPanel.SetActive(false);
    }

    public void Say(string speech, string speaker = "")
    {
        StopSpeaking();

        speaking = StartCoroutine(Speaking(speech, false, speaker));
    }

    public void SayAdd(string speech, string speaker = "")
    {
        StopSpeaking();

        // Shows the whole previous line before appending.
        speechText.text = targetSpeech;

        speaking = StartCoroutine(Speaking(speech, true, speaker));
    }

    public void StopSpeaking()
    {
        if(isSpeaking)
        {
            StopCoroutine(speaking);
        }

        speaking = null;
    }

    public bool isSpeaking => speaking != null;

    IEnumerator Speaking(string speech, bool additive, string speaker = "")
    {
        speechPanel.SetActive(true);
        targetSpeech = speech;

        if(!additive)
        {
            speechText.text = "";
        }
        else
        {
            // SayAdd has already put the whole previous line in the text, so "Olá." followed by
            // SayAdd(" Tudo bem?") types toward "Olá. Tudo bem?" and keeps the first part.
            targetSpeech = speechText.text + targetSpeech;
        }

        speakerNameText.text = DetermineSpeaker(speaker);

        isWaitingForUserInput = false;

        // One character per physics step until the text matches.
        while (speechText.text != targetSpeech)
        {
            speechText.text += targetSpeech[speechText.text.Length];
            yield return new WaitForFixedUpdate();
        }

        isWaitingForUserInput = true;

        // Say, SayAdd and Close end the wait by stopping the coroutine.
        while (isWaitingForUserInput)
        {
            yield return new WaitForEndOfFrame();
        }

        StopSpeaking();
    }

    string DetermineSpeaker(string s)
    {
        string retVal = speakerNameText.text;
        // An empty name, or the name already shown, keeps the current name; any name containing
        // narrator, in any case, blanks it, so "Narrator" gives "".
        if(s != speakerNameText.text && s != "")
        {
            retVal = s.ToLower().Contains("narrator") ? "" : s;
        }

        return retVal;
    }

    public void Close() {

        StopSpeaking();

        speechPanel.SetActive(false);
    }
}
