/*
 * Shows or hides the DoorText object on request, starting hidden; DoorRaycast calls these methods
 * as the player looks at or away from a door.
 */
using UnityEngine;

public class OpenDoorText : MonoBehaviour
{
    public GameObject DoorText;

    public void Start()
    {
        DoorText.SetActive(false);
    }
    public void OnMouseOversajat()
    {
        DoorText.SetActive(true);
    }

    public void OnMouseExitsajat()
    {
        DoorText.SetActive(false);
    }
}
