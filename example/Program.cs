// Plays Unity's part for one scene at a time: builds the scene's objects as its Unity scene would
// hold them, turns typed lines into key taps and button clicks, runs the frames and prints what the
// screen shows. Usage: dotnet run --project example -- SCENE [speech lines for characters]
using System;
using System.Collections.Generic;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The scenes in build order.</summary>
    public static readonly string[] names = { "menu", "pause", "puzzle", "intro", "general", "e1", "e2", "characters", "audio" };

    /// <summary>The scene's buttons, by the handler that their OnClick calls.</summary>
    static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();
    /// <summary>
    /// Only these two lines count as key taps; any other line is looked up as a button, and a line
    /// that matches neither just runs frames.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> { ["x"] = KeyCode.X, ["m"] = KeyCode.M };

    public static void Build(string scene, params string[] speech)
    {
        // The build index is the scene's place in names, so a script that loads index 4 asks for
        // general and one that loads index 0 asks for menu; an unknown scene gives -1 here and
        // then throws in the default case.
        Engine.Reset(Array.IndexOf(names, scene));
        // Without this, handlers of the previous scene would stay clickable.
        buttons.Clear();
        // The tests look up these object names to see which button sound is playing.
        if (scene == "menu" || scene == "pause" || scene == "puzzle")
        {
            Sound("SelectButton", "select", 2f);
            Sound("Button", "back", 2f);
        }
        switch (scene)
        {
            case "menu":
                menucontroller menu = Obj("Menu").AddComponent<menucontroller>();
                buttons["PlayGame"] = menu.PlayGame;
                buttons["CreditGame"] = menu.CreditGame;
                buttons["Back"] = menu.Back;
                buttons["Options"] = menu.Options;
                buttons["QuitGame"] = menu.QuitGame;
                break;
            case "pause":
                PlayerMenu pause = Obj("PauseButton").AddComponent<PlayerMenu>();
                pause.darkzera = Obj("darkzera");
                pause.playerMenu = Obj("PlayerMenu");
                buttons["ShowMenu"] = pause.ShowMenu;
                break;
            case "puzzle":
                OpenPuzzle puzzle = Obj("PuzzleButton").AddComponent<OpenPuzzle>();
                puzzle.puzzle = Obj("Puzzle");
                buttons["ShowPuzzle"] = puzzle.ShowPuzzle;
                buttons["HideMenu"] = puzzle.HideMenu;
                break;
            case "intro":
                Dialogue();
                Obj("Intro").AddComponent<IntroDialogue>();
                break;
            case "general":
                Dialogue();
                Obj("Dialogue").AddComponent<DialogueGeneral>();
                break;
            case "e1":
                Dialogue();
                Obj("Episode1").AddComponent<DialogueE1>();
                break;
            case "e2":
                GameObject panel = Obj("SpeechPanel");
                Obj("DialogueSystem").AddComponent<DialogueSysE2>().elements = new DialogueSysE2.ELEMENTS
                {
                    speechPanel = panel,
                    boxMe = Obj("boxMe", panel),
                    boxOther = Obj("boxOther", panel),
                    speakerNameText = Text("SpeakerName", panel),
                    speechText = Text("SpeechText", panel),
                    lucas = Obj("lucas"),
                    josue = Obj("josue"),
                    publio = Obj("publio")
                };
                Obj("Episode2").AddComponent<DialogueE2>();
                break;
            case "characters":
                Dialogue();
                Obj("CharacterManager").AddComponent<CharacterManager>().characterPanel = (RectTransform)Obj("CharacterPanel").transform;
                // The prefab and its five layer children are made before Register, which takes the
                // prefab and every child it has at that moment out of the scene, so none of them
                // is shown or stepped; only Resources.Load under that path reaches them.
                GameObject prefab = Obj("Character[ANÔNIMO]");
                foreach (string layer in new[] { "Corpo", "Rosto", "Extra", "Fundo", "Margem" })
                    Obj(layer, prefab).AddComponent<Image>();
                Engine.Register("Personagens/Character[ANÔNIMO]", prefab);
                // The extra command-line arguments become the lines this scene's character speaks.
                Obj("CharacterTest").AddComponent<CharacterTest>().speech = speech;
                break;
            case "audio":
                Obj("AudioManager").AddComponent<AudioManager>();
                AudioTest test = Obj("AudioTest").AddComponent<AudioTest>();
                test.volume = 0.8f;
                test.pitch = 1.2f;
                test.clips = new[] { Clip("passos", 1.5f), Clip("porta", 1.5f) };
                test.music = new[] { Clip("tema", 60f), Clip("suspense", 60f) };
                break;
            default:
                throw new ArgumentException("unknown scene " + scene + "; the scenes: " + string.Join(", ", names));
        }
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        return o;
    }

    static TextMeshProUGUI Text(string name, GameObject parent) => Obj(name, parent).AddComponent<TextMeshProUGUI>();

    /// <summary>
    /// The clip is mono at 44100 samples a second, so its length comes back in seconds: 1.5 gives
    /// 66150 samples and a length of 1.5.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static void Sound(string name, string clip, float seconds) => Obj(name).AddComponent<AudioSource>().clip = Clip(clip, seconds);

    static void Dialogue()
    {
        GameObject panel = Obj("SpeechPanel");
        Obj("DialogueSystem").AddComponent<DialogueSystem>().elements = new DialogueSystem.ELEMENTS
        {
            speechPanel = panel,
            speakerNameText = Text("SpeakerName", panel),
            speechText = Text("SpeechText", panel)
        };
    }

    /// <summary>
    /// Either condition ends the run: Main stops reading and Enter stops stepping.
    /// </summary>
    public static bool Ended => Engine.loadedScene != null || Engine.quit;

    /// <summary>
    /// One typed line: x or m taps that key (down on one frame, up on the next), a handler's name
    /// clicks its button. Then 50 frames run (a second), and more until the screen stops changing
    /// (typing has finished), at most 1000, or until a scene is loaded or the game quits.
    /// </summary>
    public static void Enter(string line)
    {
        // The key is held for one step and released on the next, so GetKeyDown is true on the
        // first step and GetKeyUp on the second.
        if (keys.TryGetValue(line, out KeyCode key))
        {
            Engine.Step(key);
            Engine.Step();
        }
        else if (buttons.TryGetValue(line, out Action click))
        {
            click();
        }
        string before = Screen();
        // At least 51 steps run unless the scene ends; after that the loop stops at the first step
        // that leaves the screen unchanged. A 120-character line typed one character a step keeps
        // changing the screen for about 120 steps, so it is fully shown when Enter returns.
        for (int frame = 0; frame < 1000 && !Ended; frame++)
        {
            Engine.Step();
            string after = Screen();
            if (frame >= 50 && after == before)
                break;
            before = after;
        }
    }

    /// <summary>The active objects with their texts and sounds, then Time.timeScale.</summary>
    public static string Screen()
    {
        StringBuilder shown = new StringBuilder();
        foreach (GameObject o in Engine.objects)
        {
            // Inactive objects, and objects under an inactive parent, are left out, as are objects
            // already destroyed or registered as prefabs, which are no longer in Engine.objects.
            if (!o.activeInHierarchy)
                continue;
            string indent = "  ";
            // Each level adds two spaces: a root object gets two and its child four.
            for (Transform parent = o.transform.parent; parent != null; parent = parent.parent)
                indent += "  ";
            shown.Append(indent + o.name);
            TextMeshProUGUI text = o.GetComponent<TextMeshProUGUI>();
            if (text != null)
                shown.Append(": \"" + text.text + "\"");
            AudioSource sound = o.GetComponent<AudioSource>();
            if (sound != null && sound.isPlaying)
                shown.Append($"  playing {sound.clip.name} (volume {sound.volume:0.##}, pitch {sound.pitch:0.##}, loop {sound.loop})");
            shown.AppendLine();
        }
        // The timeScale line is appended last with no line break, so every screen ends on it.
        return shown.Append("  timeScale " + Time.timeScale).ToString();
    }

    static void Main(string[] args)
    {
        // An unknown or missing scene prints the usage instead of reaching Build, which would
        // throw.
        if (args.Length == 0 || Array.IndexOf(names, args[0]) < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- SCENE [lines…]; SCENE one of: " + string.Join(", ", names));
            return;
        }
        Build(args[0], args[1..]);
        // The first pass uses an empty line, which runs frames with no input, so the opening
        // screen after each Start is printed; later lines are read until the scene ends or input
        // runs out.
        for (string line = ""; line != null; line = Ended ? null : Console.ReadLine())
        {
            // Only the trimmed line is matched, while the echo shows the line as typed.
            Enter(line.Trim());
            Console.WriteLine("> " + line + Environment.NewLine + Screen());
        }
        if (Engine.loadedScene != null)
            Console.WriteLine("loaded scene " + Engine.loadedScene);
        if (Engine.quit)
            Console.WriteLine("quit");
    }
}
