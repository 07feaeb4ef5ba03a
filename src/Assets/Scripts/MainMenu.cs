/*
 * Menu button handlers: PlayGame loads the next scene by build index and hides the cursor, and
 * QuitGame exits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        Cursor.visible = false;
    }
    public void QuitGame()
    {
        Debug.Log("Kilép");
        Application.Quit();
    }
}
