/*
 * An empty component with no fields or behavior; it only declares the HealthBar type.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour
{

}
