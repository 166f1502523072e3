/*
 * Toggles the inventory with Tab and closes it with Escape, but only while the PauseMenu on the
 * same object is not paused. Time stops while the inventory is open. PauseMenu reads OnInventory
 * to ignore Escape while the inventory is open.
 */
using UnityEngine;

public class InventoryMenu : MonoBehaviour {
    
    public PlayerMoviment movis;
    public static bool PauseInventory = false;

    public GameObject InventoryUi;

    PauseMenu menu;

    public bool OnInventory;



    void Start()
    {
        // Both components are taken from this object; menu must exist because Update reads
        // menu.IsPaused every frame.
        movis = GetComponent<PlayerMoviment>();
        menu = GetComponent<PauseMenu>();
    }
    void Update ()
    {
        if (menu.IsPaused == false)
        {
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                if (PauseInventory == true)
                {
                    Resume();
                }
                else
                {
                    Pause();
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape resumes even when the inventory is already closed, which also sets
                // Time.timeScale back to 1.
                Resume();
            }
        }
    }

    void Resume()
    {
        OnInventory = false;
        InventoryUi.SetActive(false);
        Time.timeScale = 1f;
        PauseInventory = false;
    }

    void Pause()
    {
        // Needs an AudioControl somewhere in the scene; it is looked up again each time the
        // inventory opens.
        FindObjectOfType<AudioControl>().Play("AbrirGaleria");
        OnInventory = true;
        InventoryUi.SetActive(true);
        Time.timeScale = 0f;
        PauseInventory = true;
    }
}
