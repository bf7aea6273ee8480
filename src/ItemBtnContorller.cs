using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds button arrays for the outside, inside and public traffic model views.
/// </summary>
public class ItemBtnContorller : MonoBehaviour
{
    private Button[] m_OutSideView;                 //外挂视图子物体集合
    private Button[] m_InsideView;                  //内挂视图子物体集合
    private Button[] m_PublicTraffic;               //公共交通子物体集合
    private Button[] m_PubiclView;

    // Use this for initialization
    void Start ()
    {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
