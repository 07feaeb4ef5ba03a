/*
 * Publishes the most recently awakened instance through the static instance field, with the player
 * reference set in the inspector.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{

    public static PlayerManager instance;

    public GameObject player;

    void Awake()
    {
        instance = this;
    }

}
