using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroDialogue : MonoBehaviour
{
    DialogueSystem dialogue;

    public string[] s = new string[] { "Testando, 1, 2, 3:Fausto Silva", "Celso Portioli não teve nada a ver com os atentados em 11 de setembro"
            , "O SBT não tem um projeto secreto de clonagem:Silvio Santos"};

    private int index = 0;

    // Start is called before the first frame update
    void Start()
    {
        dialogue = DialogueSystem.instance;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.X))
        {
            // Advance only when the dialogue system is idle or waiting for input.
            if (!dialogue.isSpeaking || dialogue.isWaitingForUserInput)
            {
                // A press after the last line loads the next scene in build order.
                if (index >= s.Length)
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    Debug.Log("Fim do diálogo, troca a cena");
                    return;
                }
                Say(s[index]);
                index++;
            }
        }
    }

    void Say(string s)
    {
        // Each entry is "text:name"; text after a second colon is dropped, and with no colon the
        // speaker is empty.
        var parts = s.Split(':');
        var speech = parts[0];
        var speaker = parts.Length >= 2 ? parts[1] : "";
        dialogue.Say(speech, speaker);
    }
}
