/*
 * Finds the scene's ObjectPool on first use and, in NowPresetCameraPos, logs the name of each
 * active direct child whose name begins with the prefix in str.
 */
using UnityEngine;

public class PreSetCameraPos : MonoBehaviour {

    Transform objectPool;
    string str = "PreSetCameraPos";
    public Transform m_ObjectPool
    {
        get
        {
            if (!objectPool)
            {
                objectPool = GameObject.Find("ObjectPool").transform;
            }
            return objectPool;
        }
    }
	// Use this for initialization
	void Start () {
        
	}
	
    void NowPresetCameraPos()
    {
        for (int i = 0; i < m_ObjectPool.childCount; i++)
        {
            Transform TargetPos = m_ObjectPool.GetChild(i);
            // The length test stops Substring from throwing on names shorter than the prefix.
            if (TargetPos.name.Length >= str.Length && TargetPos.name.Substring(0, str.Length) == str && TargetPos.gameObject.activeSelf)
            {
                Debug.Log(TargetPos.name);
            }
        }    
    }
    // Update is called once per frame
    void Update () {   
    }
}
