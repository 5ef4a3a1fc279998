/*
 * Steps through a short test list with X against the shared DialogueSystem, and simply stops at
 * the end without changing scene.
 */
using UnityEngine;

public class DialogueGeneral : MonoBehaviour
{
    private DialogueSystem dialogue;

    public string[] s =  
    {
        "Testando, 1, 2, 3:Fausto Silva",
        "Celso Portioli não teve nada a ver com os atentados em 11 de setembro", //narrador
        "O SBT não tem um projeto secreto de clonagem:Silvio Santos"
    };

    private int index = 0;

    void Start()
    {
        dialogue = DialogueSystem.instance;
    }

    void Update()
    {
        // GetKey is true on every frame X is held, so the readiness check below runs each frame
        // rather than once per press.
        if(Input.GetKey(KeyCode.X))
        {
            if (!dialogue.isSpeaking || dialogue.isWaitingForUserInput)
            {
                if(index >= s.Length)
                {
                    // Once every entry has been sent, further presses do nothing.
                    return;
                }
                
                Say(s[index]);

                index++;
            }
        }
    }

    void Say(string s)
    {
        string[] celsoPortioli = s.Split(new char[1] {':'});
        string speech = celsoPortioli[0];
        string speaker = celsoPortioli.Length >= 2 ? celsoPortioli[1] : "";

        dialogue.Say(speech, speaker);
    }
}
