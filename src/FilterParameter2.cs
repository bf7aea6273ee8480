using UnityEngine;

/// <summary>
/// Contrast and brightness of one preset button of the image-filter panel.
/// </summary>
public class FilterParameter2 : MonoBehaviour
{
    public int contrast;
    public int brightness;
}
