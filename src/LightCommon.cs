using UnityEngine;

/// <summary>
/// The scene's light item (ControllerManager.lights): set when a scene with an ItemLight loads;
/// hidden while the dressing room has its own lighting.
/// </summary>
public class LightCommon
{
    public GameObject currentLight { get; set; }

    public void ShowLight(bool isShow)
    {
        if (currentLight)
        {
            currentLight.SetActive(isShow);
        }
    }
}
