/*
 * Component for the 2D image panel; it declares a content Transform, and its Start and Update are
 * empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 二维图片面板
/// </summary>
public class TwoDImageHolderPanel : MonoBehaviour
{
    Transform mContentTrans;
    #region ##### MONOBEHAVIOURS #####

    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    #endregion

}
