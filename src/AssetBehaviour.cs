/*
 * A Unity component whose only member is a settable download URL string.
 */
using UnityEngine;

 

public class AssetBehaviour : MonoBehaviour {

    public string downloadUrl { get; set; }

}
