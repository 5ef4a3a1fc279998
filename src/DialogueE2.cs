/*
 * Runs the arena scene's conversation through DialogueSysE2 instead of DialogueSystem. Each X
 * release sends the next "speech:SPEAKER" entry, and DialogueSysE2 uses the speaker to switch
 * between the player's box and the other speaker's box and portrait. After the final entry the
 * next accepted press loads build index 0. The stepping and parsing match DialogueE1; only the
 * dialogue object and the scene loaded at the end differ.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueE2 : MonoBehaviour
{
    private DialogueSysE2 dialogue;

    /// <summary>
    /// Speaker tags must match DialogueSysE2's checks exactly: JOÃO193435, LUCAS1411, JOSUÉ or
    /// PÚBLIO. An entry without a tag, such as "Com licença, eu poderia...", keeps the previous
    /// speaker's name and boxes, here JOÃO193435 from the line before it. A tag spelled any other
    /// way changes the name text but leaves the boxes and portraits as they were.
    /// </summary>
    public string[] s =  
    {
        "Lá está o vendedor de dog. Vou falar com ele.:JOÃO193435",

        "Olá, meu patrão. Vai um prenfado aí?:LUCAS1411",

        "Um pouco cedo pra mim. Meu nome é João193435, detetive mnemônico. O senhor seria Lucas1411?:JOÃO193435",

        "Fim, fou eu. Ainda bem que o fenhor finalmente pegou meu cavo.:LUCAS1411",

        "Se o senhor me contratou, imagino que tenha formado uma Memória Residual durante O Acidente.:JOÃO193435",

        "Fim, ifo é correto.:LUCAS1411",

        "Pode me dizer no que consiste essa Memória Residual exatamente?:JOÃO193435",

        "Eu lembro de fentir muito medo, e lembro de muitof bichof gritando, e lembro de uma rivada horrível.:LUCAS1411",

        "Bichos? Isso só pode ter ocorrido no zoológico. Bom, já temos um local:JOÃO193435",

        "Finto muito por não poder informar maif.:LUCAS1411",

        "Pelo contrário. Sua Memória Residual me dá bem mais pontos de partida do que o comum.:JOÃO193435",

        "Fico felif em ouvir ifo.:LUCAS1411",

        "Até mais, Lucas1411.:JOÃO193435",

        "Até maif. Boa forte na inveftigafão.:LUCAS1411",

        "Seria melhor falar com as outras pessoas aqui. Se elas conhecem o Lucas1411, podem saber algo útil.:JOÃO193435",

        "Com licença, eu poderia...",

        "Tirar uma selfie comigo? Claro, sempre tenho tempo para os meus fãs.:JOSUÉ",

        "Não, eu gostaria de...:JOÃO193435",

        "Um autógrafo? Olha, até pode ser, mas você precisa fornecer papel e caneta e tem que assinar um termo dizendo que não vai vender.:JOSUÉ",

        "Não, nada disso, eu quero...:JOÃO193435",

        "Já sei, é um contrato publicitário, não? Se você quer me contratar como garoto propaganda, tem que falar com meu agente.:JOSUÉ",

        "Eu sou detetive e gostaria de perguntar algumas coisas.:JOÃO193435",

        "Ah... tem chance desse caso virar filme?:JOSUÉ",

        "Quê?:JOÃO193435",

        "Se tiver chance, talvez eu esteja disposto a falar, desde que eu seja interpretado por alguém que já ganhou um Oscar.:JOSUÉ",

        "...tem chance de virar filme sim.:JOÃO193435",

        "Ótimo, então pode fazer a pergunta que quiser.:JOSUÉ",

        "Acho que vou começar pelo seu nome.:JOÃO193435",

        "Quê? Quer dizer que você não reconhece Josué Otoniel, o Leão dos Pinhais?:JOSUÉ",

        "Peraí, você é Josué Otoniel? Capitão do Athtlectyc phrom Kurytiibha?:JOÃO193435",

        "Eu mesmo!:JOSUÉ",

        "Você já não era capitão a uns 20 anos atrás?:JOÃO193435",

        "Sim, não é incrível a vitalidade da minha carreira?:JOSUÉ",

        "E você não era famoso pelo seu tanquinho?:JOÃO193435",

        "...:JOSUÉ",

        "E o que que tem?",

        "Saiba você que eu ainda consigo comemorar gol dando mortal pra trás.",

        "Ok, ok, me perdoe se eu te ofendi.:JOÃO193435",

        "Eu estou investigando uma Memória Residual do vendedor de hot dog, aparentemente um trauma. Saberia algo a respeito?",

        "Não. Um campeão como eu não come hot dogs nem se mistura a quem vende eles.:JOSUÉ",

        "...:JOÃO193435",

        "Obrigado de qualquer jeito.",

        "Bom, vou ver se eu acho o tal de Galamiel pelas cercanias do estádio.",

        "Galamiel? Aquele velho jornalista maluco?:JOSUÉ",

        "Você conhece?:JOÃO193435",

        "Claro que eu conheço aquele estressado. Ele vive escrevendo no jornal que eu devia me aposentar. Vê se pode.:JOSUÉ",

        "Se ele pelo menos escrevesse uns elogios, eu podia dar acesso ao vestiário, conceder entrevistas, até uma mesada.",

        "Você não vai encontrar ele aqui. Ele diz que o futebol moderno só traz desgosto pra ele.",

        "Se você quer encontrar ele, o mais certo é ir no Terminal do Santa Cândida. Ele não sai do café de lá.",

        "Uau, você conseguiu ser útil.:JOÃO193435",

        "Quê?:JOSUÉ",

        "Nada. Obrigado pela ajuda. Tenha um bom dia.:JOÃO193435",

        "Boa noite, teria um segundi...",

        "MAS é claro que sim meu chapa, sempre tenho tempo pra conversar...:PÚBLIO",

        "Jesus, esse cara usou todas.:JOÃO193435",

        "...Ainda mais quando A GENTE METEU 3 GOLS HOJE. Mas diga-me em que posso ajuda-lo. de onde vem meu caro?:PÚBLIO",

        "Ah, me chamo João193435 e sou...:JOÃO193435",

        "JOÃO193435? Que ótimo nome! Sabe, João era um colega meu da minha época de escola técnica. Nossa que rapaz doido amigo, teve uma vez...:PÚBLIO",

        "Pelo visto eu vou ficar aqui por um tempo.:JOÃO193435",

        "...nossa, esse cara era demais. Depois ele foi estudar no politécnico e nunca mais falei com ele. E você fez faculdade cara?:PÚBLIO",

        "Eu? Não, não fiz faculdade, pra desgosto de minha mãe.:JOÃO193435",

        "Ah, eu também não fiz. Isso aí é tudo baboseira. Depois que eu terminei a escola técnica eu fui direto trabalhar no martelinho de ouro do Pérside...:PÚBLIO",

        "Peraí, tu falou Pérside?:JOÃO193435",

        "Sim pô, você conhece o Pérside?:PÚBLIO",

        "Gostaria de conhecer na realidade, eu sou detetive e estou resolvendo um caso.:JOÃO193435",

        "Ah, você acha o velho pérside no boteco dele. Fica no boqueirão, aqui, deixa eu te passar as coordenadas...:PÚBLIO",

        "Obrigado pela ajuda, senhor..?:JOÃO193435",

        "Ah, meu nome é Públio:PÚBLIO",

        "Ok, obrigado pela ajuda Públio.:JOÃO193435"
    };

    /// <summary>
    /// Position of the next entry in s; it starts at 0 and grows by one per accepted press, so the
    /// conversation runs once per scene load.
    /// </summary>
    private int index = 0;

    void Start()
    {
        // Taken in Start so that DialogueSysE2.Awake has already set the static instance.
        dialogue = DialogueSysE2.instance;
    }

    void Update()
    {
        // GetKeyUp is true only on the frame X is released, so holding the key advances at most
        // one line.
        if(Input.GetKeyUp(KeyCode.X)) 
        {
           // isSpeaking stays true while the typing coroutine runs and while it waits afterwards,
           // so a press is accepted only before the first line or once the current line is fully
           // typed and isWaitingForUserInput is set; presses during typing are dropped.
           if (!dialogue.isSpeaking || dialogue.isWaitingForUserInput)
            {
                if(index >= s.Length)
                {
                    // Loads the scene at build index 0 rather than the next one in order; Say is
                    // not reached on this frame, so s is never indexed past its end.
                    SceneManager.LoadScene(0);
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
        // Splits on ':' so "Quê?:JOSUÉ" becomes speech "Quê?" and speaker "JOSUÉ"; any text after
        // a second colon would be dropped.
        string[] celsoPortioli = s.Split(new char[1] {':'});
        string speech = celsoPortioli[0];
        // A missing tag yields "", which DialogueSysE2.DetermineSpeaker treats as keeping the name
        // already shown.
        string speaker = celsoPortioli.Length >= 2 ? celsoPortioli[1] : "";

        dialogue.Say(speech, speaker);
    }
}
