/*
 * Each frame, casts a ray forward from this object to find objects tagged InteractiveObject within
 * reach. On the first frame one is hit, it turns the crosshair white, shows the door prompt
 * through OpenDoorText and caches the hit object's DoorController. Pressing the open key while the
 * ElsoBoss-tagged Target has seged set plays the door animation. When the ray hits nothing, the
 * crosshair turns red and the prompt hides. doOnce and isCrosshairActive together make the enter
 * and exit steps run once per look-at rather than every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorRaycast : MonoBehaviour
{
    [SerializeField] int rayLength = 5;
    [SerializeField] KeyCode openDoorKey = KeyCode.E;
    [SerializeField] LayerMask layerMaskInteract;
    [SerializeField] string excludeLayerName = null;

    DoorController raycastedObject;

    [SerializeField] Image crosshair = null;
    bool isCrosshairActive;
    public bool doOnce;

    const string interactableTag = "InteractiveObject";

    private GameObject doorText;
    private OpenDoorText doorTextScript;

    private GameObject elsoBoss;
    private Target elsobossScript;

    private GameObject masodikBoss;
    private Target masodikbossScript;

    private void Start()
    {
        doorText = GameObject.FindWithTag(interactableTag);
        doorTextScript = doorText.GetComponent<OpenDoorText>();

        elsoBoss = GameObject.FindWithTag("ElsoBoss");
        elsobossScript = elsoBoss.GetComponent<Target>();

        masodikBoss = GameObject.FindWithTag("MasodikBoss");
        masodikbossScript = masodikBoss.GetComponent<Target>();
    }

    void Update()
    {

        RaycastHit hit;
        Vector3 fwd = transform.TransformDirection(Vector3.forward);

        // The mask ORs the named layer's bit with the inspector mask, so either layer can stop the
        // ray.
        int mask = 1 << LayerMask.NameToLayer(excludeLayerName) | layerMaskInteract.value;

        if (Physics.Raycast(transform.position, fwd, out hit, rayLength, mask))
        {

            if (hit.collider.CompareTag(interactableTag))
            {

                if (!doOnce)
                {

                    raycastedObject = hit.collider.gameObject.GetComponent<DoorController>();
                    // This call must come before doOnce is set below, because CrosshairChange
                    // turns the crosshair white only while doOnce is still false.
                    CrosshairChange(true);
                    doorTextScript.OnMouseOversajat();
                }
                isCrosshairActive = true;
                doOnce = true;

                if (Input.GetKeyDown(openDoorKey)&& elsobossScript.seged == true)
                {
                    raycastedObject.PlayAnimation();
                }
            }
        }
        else
        {
            if (isCrosshairActive)
            {

                CrosshairChange(false);
                doOnce = false;

            }
        }
    }
    public void CrosshairChange(bool on)
    {
        if (on && !doOnce)
        {

            crosshair.color = Color.white;

        }
        else
        {

            crosshair.color = Color.red;
            isCrosshairActive = false;

            doorTextScript.OnMouseExitsajat();
        }
    }
}
