/*
 * Keeps an integer flag and tints this object's Image to match: 0 is white, 1 is gray, and any
 * other value is stored without changing the colour.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;
public class RecyclePictureFlag : MonoBehaviour
{
    private int flag;
    private Image mImg;
    private void Start()
    {
       mImg = GetComponent<Image>();
    }
    public void SetFlag(int flag)
    {
        this.flag = flag;
        switch (flag)
        {
            case 0:
                ColorChange(Color.white);
                break;
            case 1:
                ColorChange(Color.gray);
                break;
            default:
                break;
        }
    }
    public int GetFlag()
    {
        return flag;
    }
    private void ColorChange(Color targetColor)
    {
        // mImg is assigned in Start, so flags 0 and 1 need Start to have run first.
        if (mImg.color != targetColor)
        {
            mImg.color = targetColor;
        }
    }
}
