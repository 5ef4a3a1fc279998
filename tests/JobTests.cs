/*
 * Plays each scene through the Scenes host and checks what the player would see, hear and have
 * loaded: the text typed, the objects shown, the sounds playing, Time.timeScale, and the scene or
 * quit that was asked for. Every test starts with Scenes.Build, which resets the shared engine
 * state. A test then uses Scenes.Enter where a line must finish typing, and Engine.Step where an
 * exact frame count matters. The expected speech strings are the lines the dialogue scripts must
 * reach after a given number of X taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// GameObject.Find sees only active objects, so this is false for a hidden object as well as a
    /// missing one.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// The object must be shown, or GameObject.Find gives null and this throws.
    /// </summary>
    static bool Playing(string name) => GameObject.Find(name).GetComponent<AudioSource>().isPlaying;
    static string Text(string name) => GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    /// <summary>
    /// Covers every object still in the scene, active or not, so destroyed sound objects drop out.
    /// </summary>
    static AudioSource[] Sounds() => Engine.objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null).ToArray();

    /// <summary>
    /// Each Enter runs frames until the newly tapped line has finished typing, so one tap moves the
    /// dialogue on by one line.
    /// </summary>
    static void Press(int times)
    {
        for (int i = 0; i < times; i++)
            Scenes.Enter("x");
    }

    /// <summary>
    /// A scene index comes back as a boxed int and a scene name as a string, and Assert.Equal on
    /// object compares them with Equals; QuitGame expects no scene at all.
    /// </summary>
    [Theory]
    [InlineData("PlayGame", 1, "SelectButton")]
    [InlineData("CreditGame", 2, "SelectButton")]
    [InlineData("Back", "menu", "SelectButton")]
    [InlineData("Options", "options", "SelectButton")]
    [InlineData("QuitGame", null, "Button")]
    public void MenuButtonLoadsItsSceneWithItsSound(string button, object scene, string sound)
    {
        Scenes.Build("menu");
        Scenes.Enter(button);
        Assert.Equal(scene, Engine.loadedScene);
        Assert.Equal(button == "QuitGame", Engine.quit);
        Assert.True(Playing(sound));
    }

    [Fact]
    public void PauseMenuOpensAndClosesStoppingTime()
    {
        Scenes.Build("pause");
        // Runs the first frames, so each Start has had its turn before anything is checked.
        Scenes.Enter("");
        Assert.False(Shown("PlayerMenu") || Shown("darkzera"));
        Scenes.Enter("ShowMenu");
        Assert.True(Shown("PlayerMenu") && Shown("darkzera") && Playing("SelectButton"));
        Assert.Equal(0f, Time.timeScale);
        Scenes.Enter("ShowMenu");
        Assert.False(Shown("PlayerMenu") || Shown("darkzera"));
        Assert.True(Playing("Button"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PuzzleOpensClosesAndHides()
    {
        Scenes.Build("puzzle");
        Scenes.Enter("");
        Assert.False(Shown("Puzzle"));
        Scenes.Enter("ShowPuzzle");
        Assert.True(Shown("Puzzle") && Playing("SelectButton"));
        Scenes.Enter("ShowPuzzle");
        Assert.False(Shown("Puzzle"));
        Assert.True(Playing("Button"));
        // The puzzle is opened here, and the next two lines require that after HideMenu the
        // following ShowPuzzle opens the puzzle rather than closing it.
        Scenes.Enter("ShowPuzzle");
        Scenes.Enter("HideMenu");
        Assert.False(Shown("Puzzle"));
        Scenes.Enter("ShowPuzzle");
        Assert.True(Shown("Puzzle"));
    }

    [Fact]
    public void IntroTypesEachLineThenLoadsTheNextScene()
    {
        Scenes.Build("intro");
        // The checks that follow show one more character appearing on each step.
        Engine.Step();
        Engine.Step(KeyCode.X);
        Assert.Equal("T", Text("SpeechText"));
        Engine.Step();
        Assert.Equal("Te", Text("SpeechText"));
        Scenes.Enter("");
        Press(2);
        Assert.Equal("O SBT não tem um projeto secreto de clonagem", Text("SpeechText"));
        Assert.Equal("Silvio Santos", Text("SpeakerName"));
        Assert.Null(Engine.loadedScene);
        Press(1);
        // 4 is general's place in Scenes.names.
        Assert.Equal(4, Engine.loadedScene);
    }

    [Fact]
    public void GeneralDialogueStopsAfterTheLastLine()
    {
        Scenes.Build("general");
        Press(1);
        Assert.Equal("Fausto Silva", Text("SpeakerName"));
        Press(3);
        Assert.Equal("O SBT não tem um projeto secreto de clonagem", Text("SpeechText"));
        Assert.Equal("Silvio Santos", Text("SpeakerName"));
        Assert.Null(Engine.loadedScene);
    }

    [Fact]
    public void Episode1IgnoresXWhileTypingAndKeepsTheNameOfALineWithoutSpeaker()
    {
        Scenes.Build("e1");
        // Five single steps with two X taps leave only three characters typed, so the taps neither
        // skip nor restart the line.
        Engine.Step();
        Engine.Step(KeyCode.X);
        Engine.Step();
        Engine.Step(KeyCode.X);
        Engine.Step();
        Assert.Equal("Des", Text("SpeechText"));
        Scenes.Enter("");
        Press(1);
        Assert.Equal("JOÃO193435", Text("SpeakerName"));
        Assert.Equal("Antes de começar o dia, vou pelo menos fazer um problema de lógica pra desestressar", Text("SpeechText"));
        Press(18);
        Assert.Equal("Parece que o mais fácil de achar vai ser esse Lucas1411. Ele tem uma barraca de dog na frente da Arena.", Text("SpeechText"));
        Assert.Null(Engine.loadedScene);
        Press(1);
        // 6 is e2's place in Scenes.names.
        Assert.Equal(6, Engine.loadedScene);
    }

    [Fact]
    public void Episode2ShowsEachSpeakersBoxAndPortrait()
    {
        Scenes.Build("e2");
        Press(1);
        Assert.True(Shown("boxMe"));
        Assert.False(Shown("boxOther") || Shown("lucas"));
        Press(1);
        Assert.Equal("LUCAS1411", Text("SpeakerName"));
        Assert.True(Shown("boxOther") && Shown("lucas"));
        Assert.False(Shown("boxMe"));
        Press(3);
        Assert.Equal("JOÃO193435", Text("SpeakerName"));
        Assert.True(Shown("boxMe"));
        Assert.False(Shown("boxOther") || Shown("lucas"));
        Press(11);
        Assert.Equal("Com licença, eu poderia...", Text("SpeechText"));
        Assert.Equal("JOÃO193435", Text("SpeakerName"));
        Assert.True(Shown("boxMe"));
        Press(1);
        Assert.True(Shown("boxOther") && Shown("josue"));
        Press(37);
        Assert.Equal("PÚBLIO", Text("SpeakerName"));
        Assert.True(Shown("boxOther") && Shown("publio"));
        Assert.False(Shown("josue"));
        // A speaker the scene script does not know keeps the last speaker's box and portrait on
        // screen.
        DialogueSysE2.instance.Say("Oi", "Fulano");
        Scenes.Enter("");
        Assert.Equal("Fulano", Text("SpeakerName"));
        Assert.True(Shown("boxOther") && Shown("publio"));
        Press(15);
        Assert.Equal("Ok, obrigado pela ajuda Públio.", Text("SpeechText"));
        Assert.Null(Engine.loadedScene);
        Press(1);
        // 0 is menu's place in Scenes.names.
        Assert.Equal(0, Engine.loadedScene);
    }

    [Fact]
    public void CharacterAppearsSpeaksItsLinesThenClosesTheDialogue()
    {
        // The two extra arguments are the lines the test character speaks.
        Scenes.Build("characters", "Olá.", "Quem sou eu?");
        Scenes.Enter("");
        Character character = CharacterManager.instance.GetCharacter("ANÔNIMO");
        Assert.False(character.enabled);
        Assert.Same(CharacterManager.instance.characterPanel, character.root.parent);
        Assert.True(character.isMultiLayer);
        // Each of these renderers comes from one of the five layer children made in Scenes.Build.
        Assert.All(new[] { character.renderers.bodyRenderer, character.renderers.expressionRenderer, character.renderers.extraRenderer, character.renderers.bgRenderer, character.renderers.borderRenderer }, Assert.NotNull);
        Press(1);
        Assert.True(character.enabled);
        Assert.Equal("ANÔNIMO", Text("SpeakerName"));
        Assert.Equal("Olá.", Text("SpeechText"));
        Press(1);
        Assert.Equal("Quem sou eu?", Text("SpeechText"));
        Press(1);
        Assert.False(Shown("SpeechPanel"));
    }

    [Fact]
    public void GetCharacterGivesTheSameCharacterOrNullWhenNotCreating()
    {
        Scenes.Build("characters");
        Scenes.Enter("");
        CharacterManager manager = CharacterManager.instance;
        // Asking again without creating gives the existing instance, and only one character is
        // stored.
        Assert.Same(manager.GetCharacter("ANÔNIMO"), manager.GetCharacter("ANÔNIMO", false));
        Assert.Single(manager.characters);
        Assert.Null(manager.GetCharacter("JOÃO193435", false));
    }

    [Fact]
    public void SayAddAppendsToTheLineShownAndNarratorHasNoName()
    {
        Scenes.Build("characters", "Olá.");
        Press(1);
        CharacterManager.instance.GetCharacter("ANÔNIMO").Say(" Tudo bem?", true);
        Scenes.Enter("");
        Assert.Equal("Olá. Tudo bem?", Text("SpeechText"));
        Assert.Equal("ANÔNIMO", Text("SpeakerName"));
        DialogueSystem.instance.Say("Silêncio.", "Narrator");
        Scenes.Enter("");
        Assert.Equal("", Text("SpeakerName"));
    }

    [Fact]
    public void SoundEffectPlaysOnceAndItsObjectGoesAfterItsLength()
    {
        Scenes.Build("audio");
        Engine.Step();
        Engine.Step(KeyCode.X);
        Engine.Step();
        // The audio scene builds no button sounds, so the effect is the only AudioSource.
        AudioSource effect = Sounds().Single();
        Assert.True(effect.isPlaying);
        Assert.Equal((0.8f, 1.2f, false), (effect.volume, effect.pitch, effect.loop));
        // The clip lasts 1.5 s, which is 75 steps of 0.02 s. Played on the X step at time 0.04,
        // its object is due to go at 1.54: after these 70 steps the time is 1.46, and after 10
        // more it is 1.66.
        for (int frame = 0; frame < 70; frame++)
            Engine.Step();
        Assert.Contains(effect.gameObject, Engine.objects);
        for (int frame = 0; frame < 10; frame++)
            Engine.Step();
        Assert.Empty(Sounds());
    }

    [Fact]
    public void SongRisesToFullVolumeLoopsAndReplacesTheSongBefore()
    {
        Scenes.Build("audio");
        Engine.Step();
        Engine.Step(KeyCode.M);
        AudioSource first = Sounds().Single();
        Assert.True(first.isPlaying && first.loop);
        // Starting at volume 0, the fade runs to its first yield at once and reaches 0.02, one
        // step of 0.02 s, in that same step.
        Assert.InRange(first.volume, 0.01f, 0.03f);
        Scenes.Enter("");
        // Enter runs at least 51 steps, and 49 more steps of 0.02 take the volume from 0.02 to 1.
        Assert.Equal(1f, first.volume);
        Scenes.Enter("m");
        // The first song's object was destroyed with no delay, so it left the scene at the end of
        // the tap's step.
        AudioSource second = Sounds().Single();
        Assert.NotSame(first, second);
        Assert.True(second.isPlaying);
    }
}
