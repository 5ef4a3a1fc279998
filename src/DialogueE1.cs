/*
 * Plays a fixed opening scene line by line: each release of X, once the shared DialogueSystem is
 * ready, sends the next entry of s, and after the last entry the next press loads the scene that
 * follows in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueE1 : MonoBehaviour
{
    private DialogueSystem dialogue;

    /// <summary>
    /// Each entry is "speech:SPEAKER"; entries with no colon have no speaker part and are passed an
    /// empty speaker name.
    /// </summary>
    public string[] s =  
    {
        "Desde O Acidente eu não consigo ter um minuto de paz:JOÃO193435",

        "Antes de começar o dia, vou pelo menos fazer um problema de lógica pra desestressar",

        "Olá. Você seria João193435, o detetive especializado em perda de memória?:ANÔNIMO",

        "Sim, sou eu. Quem é você, como conseguiu esse número e por que não tem coragem de mostrar o rosto?:JOÃO193435",

        "Você não precisa saber de nada disso. Você só precisa saber que eu sei que você formou uma Memória Residual n'O Acidente.:ANÔNIMO",

        "Como...:JOÃO193435",

        "Imagino que você esteja sobrecarregado de trabalho após O Acidente. Isso deve ser estressante, não?:ANÔNIMO",

        "Imagino também que um especialista em perda de memória saiba que o stress acelera em muito o esquecimento de uma Memória Residual.",

        "Então se você puder controlar sua curiosidade um segundo, talvez você possa saber da sua única chance de lembrar o que esqueceu.",

        "...prossiga...:JOÃO193435",

        "Dentre os 156 casos pendentes que você tem para resolver, alguns possuem ligação indireta com a sua Memória Residual.:ANÔNIMO",

        "Como você sabe...:JOÃO193435",

        "Controle sua curiosidade, detetive. Nenhum sistema está além do meu alcance.:ANÔNIMO",

        "Como eu ia dizendo, você nunca teria como saber quais casos são esses. Mas eu sei, detetive.",

        "Eu acredito que, ao resolver simultaneamente casos com elementos em comum, sua Memória Residual pode se tornar mais clara.",

        "Eu estou enviando a ficha dos clientes agora. Você tem até às 20h de hoje para resolver os três casos.",

        "...",

        "Ah, detetive?",

        "Pode parar de controlar sua curiosidade agora. Boa sorte.",

        "Parece que o mais fácil de achar vai ser esse Lucas1411. Ele tem uma barraca de dog na frente da Arena.:JOÃO193435"
    };

    /// <summary>
    /// Position of the next entry to show; it only grows, so the conversation runs once per scene
    /// load.
    /// </summary>
    private int index = 0;

    void Start()
    {
        dialogue = DialogueSystem.instance;
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.X)) 
        {
           // A press counts only when DialogueSystem reports it is not speaking or is waiting for
           // input; presses at other times are dropped.
           if (!dialogue.isSpeaking || dialogue.isWaitingForUserInput)
            {
                if(index >= s.Length)
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    Debug.Log("Fim do diálogo, troca a cena");
                    // The return stops s[index] from being read past the end on the frame the
                    // scene change is requested.
                    return;
                }
                
                Say(s[index]);

                index++;
            }
        }
    }

    void Say(string s)
    {
        // Splits on every colon, so "Como...:JOÃO193435" gives "Como..." and "JOÃO193435"; any
        // text after a second colon would not reach the dialogue.
        string[] celsoPortioli = s.Split(new char[1] {':'});
        string speech = celsoPortioli[0];
        string speaker = celsoPortioli.Length >= 2 ? celsoPortioli[1] : "";

        dialogue.Say(speech, speaker);
    }
}
