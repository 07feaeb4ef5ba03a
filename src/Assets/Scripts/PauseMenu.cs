/*
 * Escape toggles pause. Pause shows both menu panels, freezes time with timeScale 0 and zeroes
 * look sensitivity. Resume hides the panels, restores timeScale 1, relocks and hides the cursor,
 * and reloads sensitivity from preferences. The static GameIsPaused tracks the toggle, while the
 * instance IsPaused is read by gun to block shooting. LoadMenu resets time scale before changing
 * scenes so the loaded scene does not start frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{
    public static bool GameIsPaused = false;

    public GameObject PauseMenuUI;
    public GameObject PauseMenuUI2;
    public GameObject Camera;
    public GameObject PauseMenuFix;
    public GameObject OptionsHelp;

    public bool IsPaused;

    gun gunScript;
    MouseLook mouseLookScript;

    // Start is called before the first frame update
    void Start()
    {
        // Both fields point to the same MainCamera object, which must carry both MouseLook and
        // gun.
        Camera = GameObject.FindWithTag("MainCamera");
        PauseMenuFix = GameObject.FindWithTag("MainCamera");

        mouseLookScript = Camera.GetComponent<MouseLook>();
        gunScript = PauseMenuFix.GetComponent<gun>();

        OptionsHelp = GameObject.FindWithTag("OptionsMenu");
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyDown(KeyCode.Escape))
        {
            // The cursor is unlocked on every Escape press, and Resume locks it again.
            Cursor.lockState = CursorLockMode.None;

            if (GameIsPaused)
            {
               Resume();

            }
            else
            {
                Pause();
            }
        }
    }
    public void Resume()
    {
        PauseMenuUI.SetActive(false);
        PauseMenuUI2.SetActive(false);
        Time.timeScale = 1f;
        GameIsPaused = false;
        IsPaused = false;

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        mouseLookScript.visszasens();
    }
    void Pause()
    {
        Cursor.visible = true;
       

        PauseMenuUI.SetActive(true);
        PauseMenuUI2.SetActive(true);
        Time.timeScale = 0f;
        GameIsPaused = true;
        IsPaused = true;
        mouseLookScript.nullasens();


    }
    public void LoadMenu()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Menu");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

}
