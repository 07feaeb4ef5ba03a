/*
 * Casts a ray from the camera center each frame. A hit on the layer within Distance shows the
 * short prompt in egy. Pressing E while the hit object is tagged projector fills and shows the
 * longer briefing text in ketto. Looking away hides both texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProjectorDialouge : MonoBehaviour
{
    Ray ray;
    RaycastHit hit;
    Camera mainCam;
    public Text egy;
    public Text ketto;
    public LayerMask layer;

    public float Distance = 5f;

    private void Start()
    {
        mainCam = Camera.main;
    }

    private void Update()
    {
        ray = mainCam.ViewportPointToRay(new Vector3(0.5f, 0.5f,0));

        if (Physics.Raycast(ray, out hit, Distance, layer))
        {
            egy.enabled = true;
            egy.text = "Nyomjon E-betűt";
            if(hit.transform.tag == "projector")
            {
                Bemutatkozo();
            }
        }
        else
        {
            egy.enabled = false;
            ketto.enabled = false;
        }
    }
    void Bemutatkozo()
    {
        if (Input.GetKeyDown(KeyCode.E)) // E-re jöjjön ki a szöveg
        {
            ketto.enabled = true;
            ketto.text = "Feladatod hogy kiiktass minden ellenfelet a létseítményben! Amint ezen a pályarészen megöltél mindenkit az üvegajtót kinyithatod és továbbléphetsz a következő pályára! Sok sikert!";
        }
    }
}
