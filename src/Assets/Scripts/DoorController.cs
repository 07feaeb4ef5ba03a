/*
 * Plays the door's opening animation once: the first PlayAnimation call starts the clip from its
 * beginning, and later calls do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoorController : MonoBehaviour
{
    Animator doorAnim;
    bool doorOpen = false;

    public Text openDisplay;

    void Awake()
    {
        doorAnim = gameObject.GetComponent<Animator>();
    }

    public void PlayAnimation()
    {
            if (doorOpen == false)
            {
                doorAnim.Play("glass_door_open", 0, 0.0f);
                doorOpen = true;
            }
    }
}
