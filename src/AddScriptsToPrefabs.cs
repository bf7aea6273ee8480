/*
 * When the application quits, adds the same five components to this object and to each of its
 * descendants.
 */
using UnityEngine;

public class AddScriptsToPrefabs : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnApplicationQuit()
    {
        // GetComponentsInChildren also returns this object's own Transform, so the root gets the
        // components too. This overload skips inactive children.
        Transform[] all = this.GetComponentsInChildren<Transform>();
        for (int i = 0; i < all.Length; i++)
        {
            all[i].gameObject.AddComponent<ItemFlag>();
            all[i].gameObject.AddComponent<Manager.BaseItem>();
            all[i].gameObject.AddComponent<MouseDragItem>();
            all[i].gameObject.AddComponent<ItemObject>();
            all[i].gameObject.AddComponent<TwoDObjectMove>();

        }

    }


}
