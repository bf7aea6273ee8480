/*
 * Component that holds a sprite path string in a read/write auto-property.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementData : MonoBehaviour
{

    public string spritePath
    {

        get;

        set;

    }

}
