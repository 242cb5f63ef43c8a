/*
 * Toggles pause on a key press: pausing shows the menu, zeroes time scale and sets the shared
 * GameManager pause flag that other scripts check.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
    public KeyCode pauseButton;
    public GameObject pauseMenuUI;

    void Update()
    {
        if (Input.GetKeyDown(pauseButton))
        {
            if(GameManager.Instance.pause)
            {
                Resume();
            }
            else
            {
                Paused();
            }
        }
    }

    public void Resume()
    {
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        GameManager.Instance.pause = false;
    }

    public void Paused()
    {
        pauseMenuUI.SetActive(true);
        // Zero time scale stops Time.deltaTime-driven timers such as the bow charge.
        Time.timeScale = 0f;
        GameManager.Instance.pause = true;
    }
}
