/*
 * Shows one line at a time in a speech panel, typing it out one character per physics step, then
 * holding until another line replaces it. The speaker name picks the visible box: boxMe for
 * JOÃO193435, or boxOther with the matching portrait for the other three known names. Only one
 * typing coroutine runs at a time, because Say and SayAdd stop the current one before starting
 * another, and isSpeaking just reports whether that coroutine handle is set.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueSysE2 : MonoBehaviour
{
    public static DialogueSysE2 instance;

    [System.Serializable]
    public class ELEMENTS
    {
        public GameObject speechPanel;
        public GameObject boxMe;
        public GameObject boxOther;
        public TextMeshProUGUI speakerNameText;
        public TextMeshProUGUI speechText;
        public GameObject lucas, josue, publio;
    }

    public ELEMENTS elements;

    public GameObject speechPanel => elements.speechPanel;
    public GameObject boxMe => elements.boxMe;
    public GameObject boxOther => elements.boxOther;
    public TextMeshProUGUI speakerNameText => elements.speakerNameText;
    public TextMeshProUGUI speechText => elements.speechText;
    public GameObject lucas => elements.lucas;
    public GameObject josue => elements.josue;
    public GameObject publio => elements.publio;
    
    public string targetSpeech = "";

    [HideInInspector] public bool isWaitingForUserInput = false;

    Coroutine speaking = null;
    
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // The panel and all portraits stay hidden until the first line arrives.
        speechPanel.SetActive(false);
        lucas.SetActive(false);
        josue.SetActive(false);
        publio.SetActive(false);
    }

    public void Say(string speech, string speaker = "")
    {
        StopSpeaking();

        speaking = StartCoroutine(Speaking(speech, false, speaker));
    }

    public void SayAdd(string speech, string speaker = "")
    {
        StopSpeaking();

        // Writes out the full previous target first, so a line cut off while typing is completed
        // before the new text is appended to it.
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
            // In additive mode the target becomes old text plus new, so "Olá." followed by " Tudo
            // bem?" gives "Olá. Tudo bem?", and typing resumes at the old length.
            targetSpeech = speechText.text + targetSpeech;
        }

        speakerNameText.text = DetermineSpeaker(speaker);

        if (DetermineSpeaker(speaker) == "JOÃO193435")
        {
            boxMe.SetActive(true);
            boxOther.SetActive(false);
            lucas.SetActive(false);
            josue.SetActive(false);
            publio.SetActive(false);
        }
        else if (DetermineSpeaker(speaker) == "LUCAS1411")
        {
            boxMe.SetActive(false);
            boxOther.SetActive(true);
            lucas.SetActive(true);
            josue.SetActive(false);
            publio.SetActive(false);
        }
        else if (DetermineSpeaker(speaker) == "JOSUÉ")
        {
            boxMe.SetActive(false);
            boxOther.SetActive(true);
            josue.SetActive(true);
            lucas.SetActive(false);
            publio.SetActive(false);
        }
        else if (DetermineSpeaker(speaker) == "PÚBLIO")
        {
            boxMe.SetActive(false);
            boxOther.SetActive(true);
            publio.SetActive(true);
            josue.SetActive(false);
            lucas.SetActive(false);
        }

        isWaitingForUserInput = false;

        while (speechText.text != targetSpeech)
        {
            // Appends the character at the current text length, so the shown text stays a prefix
            // of targetSpeech; a 20-character line takes 20 fixed updates.
            speechText.text += targetSpeech[speechText.text.Length];
            yield return new WaitForFixedUpdate();
        }

        isWaitingForUserInput = true;

        // Holds the coroutine, and with it isSpeaking, until isWaitingForUserInput is cleared or
        // Say, SayAdd or Close stops it.
        while (isWaitingForUserInput)
        {
            yield return new WaitForEndOfFrame();
        }

        StopSpeaking();
    }

    string DetermineSpeaker(string s)
    {
        string retVal = speakerNameText.text;
        // An empty name, or one equal to the name already shown, keeps that name; any name
        // containing "narrator" in any case clears it, which matches none of the box branches, so
        // the boxes stay as they were.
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
