/*
 * On start, finds the MouseLook on the MainCamera-tagged object, writes a default sensitivity of 1
 * if none is saved, and applies the saved value to it.
 */
using UnityEngine;

public class MouseSens : MonoBehaviour
{
    MouseLook sensScript;
    GameObject sens;
    public void Start()
    {
        sens = GameObject.FindWithTag("MainCamera");
        sensScript = sens.GetComponent<MouseLook>();

        if (!PlayerPrefs.HasKey("MouseSensitivity"))
        {
            PlayerPrefs.SetFloat("MouseSensitivity", 1);
        }
        ApplySens();

    }
    public void ApplySens()
    {
        float sysSensitivity = PlayerPrefs.GetFloat("MouseSensitivity");
        sensScript.ChangeMouseSens(sysSensitivity);
    }

}
