/*
 * Toggles a pause menu and a dark overlay together, freezing scaled game time while open. The open
 * state is a static flag shared across instances.
 */
using UnityEngine;

public class PlayerMenu : MonoBehaviour
{
    public GameObject playerMenu;
    public GameObject darkzera;
    public static bool isOpen;

    private void Start()
    {
        playerMenu.SetActive(false);
        darkzera.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowMenu()
    {
        if(!isOpen)
        {
            GameObject.Find("SelectButton").GetComponent<AudioSource>().Play();
            playerMenu.SetActive(true);
            darkzera.SetActive(true);
            // Zero halts scaled time, so Time.deltaTime reads 0; closing restores 1.
            Time.timeScale = 0;
            isOpen = true;
        }
        else
        {
            // Each toggle looks up its sound object by name, one for opening and one for closing.
            GameObject.Find("Button").GetComponent<AudioSource>().Play();
            playerMenu.SetActive(false);
            darkzera.SetActive(false);
            Time.timeScale = 1;
            isOpen = false;
        }



    }
}
