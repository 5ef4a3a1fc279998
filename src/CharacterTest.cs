using UnityEngine;

public class CharacterTest : MonoBehaviour
{
    public Character ANÔNIMO;
    public string[] speech;
    private int i = 0;

    // Start is called before the first frame update
    void Start()
    {
        // Created hidden; the first Say makes it visible.
        ANÔNIMO = CharacterManager.instance.GetCharacter("ANÔNIMO", true, false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.X))
        {
            if (i < speech.Length)
            {
                ANÔNIMO.Say(speech[i]);
            }
            else
            {
                // Since i keeps growing, every press after the last line calls Close again.
                DialogueSystem.instance.Close();
            }
            

            i++; 
        }
    }
}
