/*
 * Plain data holder pairing a name with a Sprite through two get/set properties.
 */
using UnityEngine;

public class SelectEleItem
{
    private string name;
    public string Name
    {
        get { return name; }
        set { name = value; }
    }
    private Sprite sprite;

    public Sprite Sprite
    {
        get { return sprite; }
        set { sprite = value; }
    }
}
