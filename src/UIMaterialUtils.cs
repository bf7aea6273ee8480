using UnityEngine;

/// <summary>
/// Puts the UI filter shader's contrast and brightness back to neutral (1).
/// </summary>
public static class UIMaterialUtils
{
    public static void InitUIFilterMaterial(Material material)
    {
        material.SetFloat("_Contrast", 1f);
        material.SetFloat("_Brightness", 1f);
    }
}
