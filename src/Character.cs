/*
 * Spawns a character portrait prefab from Resources under CharacterManager's panel, finds its
 * image layers, and routes that character's lines into DialogueSystem with its name as the
 * speaker. Whether the character shows is tied to the active state of the prefab's root.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Character : MonoBehaviour
{
    public string characterName = "";

    [System.Serializable]
    public class Renderers
    {
        public RawImage renderer = null;

        public Image bodyRenderer = null;
        public Image expressionRenderer = null;
        public Image extraRenderer = null;
        public Image bgRenderer = null;
        public Image borderRenderer = null;
    }

    public Renderers renderers = new Renderers();

    /// <summary>
    /// A prefab with no RawImage child counts as multi-layer and is expected to carry separate
    /// Image layers instead.
    /// </summary>
    public bool isMultiLayer => renderers.renderer == null;

    [HideInInspector] public RectTransform root = null;

    private DialogueSystem dialogue;

    public Character(string _name, bool enableOnStart = true)
    {
        CharacterManager cm = CharacterManager.instance;
        // The prefab path is built from the name, so "ANÔNIMO" loads
        // "Personagens/Character[ANÔNIMO]"; CharacterManager.instance must already be set by its
        // Awake.
        GameObject ob = Object.Instantiate(Resources.Load("Personagens/Character[" + _name + "]") as GameObject, cm.characterPanel);
        root = ob.GetComponent<RectTransform>();
        characterName = _name;
        
        renderers.renderer = ob.GetComponentInChildren<RawImage>();

        if (isMultiLayer)
        {
            // Each layer is looked up by child name, so a multi-layer prefab needs all five
            // children Corpo, Rosto, Extra, Fundo and Margem, each with an Image.
            renderers.bodyRenderer = ob.transform.Find("Corpo").GetComponent<Image>();
            renderers.expressionRenderer = ob.transform.Find("Rosto").GetComponent<Image>();
            renderers.extraRenderer = ob.transform.Find("Extra").GetComponent<Image>();
            renderers.bgRenderer = ob.transform.Find("Fundo").GetComponent<Image>();
            renderers.borderRenderer = ob.transform.Find("Margem").GetComponent<Image>();
        }

        dialogue = DialogueSystem.instance;

        enabled = enableOnStart;
    }

    public new bool enabled
    {
        // Reads activeInHierarchy, so this reports false whenever any parent of root is inactive,
        // even if root itself is active.
        get { return root.gameObject.activeInHierarchy; }
        set { root.gameObject.SetActive(value); }
    }

    public void Say(string speech, bool add = false)
    {
        // Speaking shows a hidden character again before the line is sent.
        if(!enabled)
            enabled = true;

        if(!add)
            dialogue.Say(speech, characterName);
        else
            dialogue.SayAdd(speech, characterName);
    }
}
