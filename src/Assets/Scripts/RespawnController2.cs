/*
 * Runs the same checkpoint raycast as RespawnController but without the boss condition. Looking at
 * an InteractiveObject-tagged object on the layer and pressing E sets the player's respawn index
 * to 2 and disables this component, so it acts once. Health is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


public class RespawnController2 : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Camera mainCam;
    public float Distance = 5f;
    public LayerMask layer;
    PlayerHealthbar healthbarScript;
    GameObject player;

    private void Start()
    {
        player = GameObject.FindWithTag("Player");
        healthbarScript = player.GetComponent<PlayerHealthbar>();
        mainCam = Camera.main;
    }

    private void Update()
    {
       ray = mainCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        
        if (Physics.Raycast(ray, out hit, Distance, layer) && hit.transform.tag == "InteractiveObject" )
        {
            Ujrespawn();
        }
    }

    void Ujrespawn()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
                healthbarScript.respawnhely = 2;
                this.enabled = false;
        }
    }
    
}
