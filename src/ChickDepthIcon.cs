using UnityEngine;
using UnityEngine.EventSystems;

public class ChickDepthIcon : MonoBehaviour,IPointerEnterHandler  {

	/// <summary>
	/// Any pointer entering this icon clears the focus-depth flag; nothing here sets it back.
	/// </summary>
	public void OnPointerEnter (PointerEventData eventData)
	{
		PublicAttribute.isFocusDepth = false;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
