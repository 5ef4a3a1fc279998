/*
 * Keeps one Character per name: a list holds the instances and a dictionary maps each name to its
 * list index, and GetCharacter looks a name up and creates it on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterManager : MonoBehaviour
{
    public static CharacterManager instance;
    public RectTransform characterPanel;

    private void Awake()
    {
        instance = this;
    }

    public List<Character> characters = new List<Character>();

    public Dictionary<string, int> characterDictionary = new Dictionary<string, int>();

    public Character GetCharacter(string characterName, bool createCharacterIfDoesNotExist = true, bool enableCreatedCharacterOnStart = true)
    {
        int index = -1;

        if (characterDictionary.TryGetValue(characterName,  out index))
        {
            //return the character du associated index
            
            return characters[index];
        }
        else if (createCharacterIfDoesNotExist)
        {
            return CreateCharacter(characterName, enableCreatedCharacterOnStart);
        }

        // Reached only when the name is unknown and creation was turned off.
        return null;
    }

    public Character CreateCharacter (string characterName, bool enableOnStart = true)
    {
        Character newCharacter = new Character (characterName, enableOnStart);

        // The dictionary entry is added before the list grows, so the new index equals the old
        // Count (the first character gets 0); a name already in the dictionary makes Add throw
        // before the list is touched.
        characterDictionary.Add (characterName, characters.Count);
        characters.Add (newCharacter);

        return newCharacter;
    }
}
