/*
 * Casts a ray from the center of the main camera each frame. Any hit on the given layer within
 * Distance shows the prompt text, and if the hit object is tagged utolsoajto, pressing E loads the
 * next scene in build order. With no hit, the prompt is hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinishGame : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Camera mainCam;
    public Text egy;
    public LayerMask layer;

    public float Distance = 5f;

    private void Start()
    {
        mainCam = Camera.main;
    }

    private void Update()
    {
        ray = mainCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        if (Physics.Raycast(ray, out hit, Distance, layer))
        {
            egy.enabled = true;
            egy.text = "Nyomjon E-betűt a játék végéhez!";
            if (hit.transform.tag == "utolsoajto")
            {
                EndGame();
            }
        }
        else
        {
            egy.enabled = false;
        }
    }
    void EndGame()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
