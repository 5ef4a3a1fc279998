/*
 * Menu button handlers: each logs a label, plays the AudioSource on a scene object found by name,
 * then loads another scene or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menucontroller : MonoBehaviour
{
    public void PlayGame()
    {
        // sound effect
        Debug.Log("Jogar");
        GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
        // Moves to the scene after the current one in Build Settings order, so this depends on the
        // menu's position in that list.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void CreditGame()
    {
        Debug.Log("Créditos");
        GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
        // Uses fixed build index 2, unlike Back and Options, which load by scene name.
        SceneManager.LoadScene(2);
    }

    public void Back()
    {
        Debug.Log("Menu");
        GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene("menu");
    }


    public void Options(){
        Debug.Log("Opções");
        GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
        SceneManager.LoadScene("options");
    }


    public void QuitGame()
    {
        Debug.Log("Quit");
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        // Has no effect when running inside the Unity editor.
        Application.Quit();
    }
}
