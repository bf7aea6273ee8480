/*
 * Holds a content rect and eight corner RectTransforms assigned in the inspector, and calls Limit
 * from Update once per frame while enabled.
 */
using UnityEngine;

public class LimitPosition : MonoBehaviour
{
    public RectTransform contentTrans;
    public RectTransform leftTopTrans;
    public RectTransform rightTopTrans;
    public RectTransform leftBottomTrans;
    public RectTransform rightBottomTrans;
    public RectTransform limitLeftTopTrans;
    public RectTransform limitRightTopTrans;
    public RectTransform limitLeftBottomTrans;
    public RectTransform limitRightBottomTrans;
    // Update is called once per frame
    void Update()
    {
        Limit();
    }

    private void Limit()
    {
    }

}
