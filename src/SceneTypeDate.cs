/*
 * Stores a camera size and terrain X and Y values, editable in the Inspector.
 */
using UnityEngine;

public class SceneTypeDate : MonoBehaviour
{
    public float CameraSize;
    public float TerrainX;
    public float TerrainY;

    void Start()
    {
    }

    void Update()
    {

    }
}
