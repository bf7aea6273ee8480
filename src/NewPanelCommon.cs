using UnityEngine;
using MVCS;
using Tools;

public class NewPanelCommon : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
