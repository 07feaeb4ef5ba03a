/*
 * Loads the saved MouseSensitivity into the slider on start, and writes the slider's value back to
 * preferences when SaveSens is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveSettings : MonoBehaviour
{
   public Slider sensSlider;

   private void Start()
    {
        GetSensitivity();
    }
   public void SaveSens()
    {
        PlayerPrefs.SetFloat("MouseSensitivity", sensSlider.value);
    }

   public void GetSensitivity()
    {
        float systemSensitivity = PlayerPrefs.GetFloat("MouseSensitivity");
        sensSlider.value = systemSensitivity;
    }
}
