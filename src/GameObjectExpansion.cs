using UnityEngine;

/// <summary>
/// Show/Hide shorthands for GameObject, usable as extension or static calls.
/// </summary>
public static class GameObjectExpansion
{
    public static void Show(this GameObject go)
    {
        go.SetActive(true);
    }

    public static void Hide(this GameObject go)
    {
        go.SetActive(false);
    }

    public static void NodityActiveStatus(this GameObject go, bool isShow)
    {
        if (go.activeSelf != isShow)
        {
            go.SetActive(isShow);
        }
    }
}
