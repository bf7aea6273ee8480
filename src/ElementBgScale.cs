/*
 * Start gives the inherited limits their values: minSize 66×40, maxSize 660×400, sameMinSize
 * 40×40, sameMaxSize 100×100.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ElementBgScale : eleScale
{
    // Use this for initialization

    void Start()
    {
        minSize = new Vector2(66, 40);
        maxSize = new Vector2(660, 400);
        sameMinSize = new Vector2(40, 40);
        sameMaxSize = new Vector2(100, 100);
    }
}
