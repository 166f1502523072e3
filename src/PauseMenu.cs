/*
 * Opens and closes the pause menu with Escape unless the InventoryMenu on the same object has the
 * inventory open. Time stops while paused, and pausing clears the player's isWalking flag.
 * ExitGame resumes before it loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour {

    /// <summary>
    /// The static GamePaused is shared by all instances and outlives scene loads; IsPaused is the
    /// per-instance flag that InventoryMenu reads.
    /// </summary>
    public static bool GamePaused = false;
    public GameObject pauseMenuUi;
    public GameObject Player;
    PlayerMoviment character;
    InventoryMenu inventory;
    public bool IsPaused;


    void Start()
    {
        character = Player.GetComponent<PlayerMoviment>();
        inventory = GetComponent<InventoryMenu>();
    }

    void Update ()
    {
        if (inventory.OnInventory == false)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (GamePaused)
                {
                    Resume();

                }
                else
                {
                    Pause();
                }
            }
        }

    }

    public void Resume ()
    {
        IsPaused = false;
        pauseMenuUi.SetActive(false);
        Time.timeScale = 1f;
        GamePaused = false;
    }

    void Pause ()
    {
        IsPaused = true;
        pauseMenuUi.SetActive(true);
        Time.timeScale = 0f;
        GamePaused = true;
        // Only the walking flag is cleared; Resume does not set it again.
        character.isWalking = false;
    }

  

    public void ExitGame ()
    {
        // Time.timeScale is global and would stay 0 in the loaded scene, so Resume restores it and
        // the pause flags first.
        Resume();
        SceneManager.LoadScene("Menu");
    }
}
