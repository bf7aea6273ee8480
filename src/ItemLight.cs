using UnityEngine;

/// <summary>
/// Light item of a scene: day or night, and its main and fill lights with their stored
/// intensities (saved with the scene and applied by SkyBoxManager).
/// </summary>
public class ItemLight : MonoBehaviour
{
    public bool isSun = true;
    public Light MainLight;
    public Light ViceLight;
    public float MainInt;
    public float ViceInt;

    void Awake()
    {
        Light[] lights = GetComponentsInChildren<Light>(true);
        if (MainLight == null && lights.Length > 0)
            MainLight = lights[0];
        if (ViceLight == null && lights.Length > 1)
            ViceLight = lights[1];
        if (MainLight != null)
            MainInt = MainLight.intensity;
        if (ViceLight != null)
            ViceInt = ViceLight.intensity;
    }
}
