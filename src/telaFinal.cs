/*
 * When an object tagged Player enters this trigger, the game freezes through a Time.timeScale of
 * 0, both pause flags are raised and the final screen is shown; ExitGame quits the application.
 */
using UnityEngine;


public class telaFinal : MonoBehaviour
{
    public static bool GamePaused = false;
    public GameObject finalTela;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PauseMenu.GamePaused = true;
            Time.timeScale = 0;
            GamePaused = true;
            finalTela.SetActive(true);
        }
    }

    public void ExitGame()
    {
        Debug.Log("Adeus!");
        Application.Quit();
    }
}
