/*
 * Shows or hides a puzzle object, playing one sound when opening and another when closing. The
 * open state is a static flag shared by every instance, and HideMenu closes the puzzle without
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OpenPuzzle : MonoBehaviour
{
    public GameObject puzzle;

    public static bool openPuzzle;

    // Start is called before the first frame update

    private void Start()
    {
        puzzle.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowPuzzle()
    {
        if (!openPuzzle)
        {
            GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
            puzzle.SetActive(true);
            openPuzzle = true;
        }
        else
        {
            GameObject.Find("Button").GetComponent<AudioSource>().Play();
            puzzle.SetActive(false);
            openPuzzle = false;
        }

    }

    /// <summary>
    /// Closes without sound and clears the flag, so the next ShowPuzzle opens again.
    /// </summary>
    public void HideMenu()
    {
        puzzle.SetActive(false);
        openPuzzle = false;
    }
}
