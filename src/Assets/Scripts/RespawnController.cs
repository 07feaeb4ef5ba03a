/*
 * Checkpoint interaction: while the ElsoBoss Target has seged set, looking at an
 * InteractiveObject-tagged object on the layer within Distance and pressing E advances the
 * player's respawn index and refills health. The first press sets respawnhely to 1. The second
 * sets it to 2 and disables this component, so later presses do nothing.
 */
using UnityEngine;
using UnityEngine.UI;


public class RespawnController : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Camera mainCam;
    public float Distance = 5f;
    public LayerMask layer;

    PlayerHealthbar healthbarScript;
    GameObject player;

    public int seged;


    GameObject elsoBoss;
    private Target elsobossScript;

    GameObject Masodikboss;
    private Target MasodikbossScript;
    private void Start()
    {
        player = GameObject.FindWithTag("Player");
        healthbarScript = player.GetComponent<PlayerHealthbar>();

        elsoBoss = GameObject.FindWithTag("ElsoBoss");
        elsobossScript = elsoBoss.GetComponent<Target>();

        Masodikboss = GameObject.FindWithTag("MasodikBoss");
        MasodikbossScript = Masodikboss.GetComponent<Target>();

        mainCam = Camera.main;
    }

    private void Update()
    {
       ray = mainCam.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        
        if (Physics.Raycast(ray, out hit, Distance, layer) && hit.transform.tag == "InteractiveObject" && elsobossScript.seged == true)
        {
            Ujrespawn();
        }
        
    }

    void Ujrespawn()
    {
        if(Input.GetKeyDown(KeyCode.E))
        {
            // seged counts uses: 0 moves the respawn to index 1 and 1 moves it to index 2. The
            // slider is reset along with currentHealth so the display matches.
            if (seged == 0)
            {
                healthbarScript.respawnhely = 1;
                seged++;
                healthbarScript.currentHealth = healthbarScript.maxHealth;
                healthbarScript.slider.value = healthbarScript.maxHealth;
            }
            else if(seged == 1)
            {
                healthbarScript.respawnhely = 2;
                this.enabled = false;
                healthbarScript.currentHealth = healthbarScript.maxHealth;
                healthbarScript.slider.value = healthbarScript.maxHealth;
            }
        }
    }
    
}
