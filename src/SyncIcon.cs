/*
 * Every frame, copies the sprite of a target Image onto the Image on this GameObject whenever the
 * two differ. In Start, the target is taken from the toolbar user icon under View, replacing any
 * Inspector value when that object is found. The subscription is disposed together with this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class SyncIcon : MonoBehaviour
{
    public Image targetImg;
    private Image mImg;
    // Start is called before the first frame update
    void Start()
    {
        mImg = GetComponent<Image>();

        var headIconGo = GameObject.Find("View").transform.Find("mainCanvas/ToolBar/UserIcon/Txt_Name/Img_Icon").gameObject;

        if (headIconGo)
        {
            targetImg = headIconGo.GetComponent<Image>();
        }


        Observable.EveryUpdate()
            .Where((_)=> targetImg && mImg)
            .Where((_) => mImg.sprite != targetImg.sprite)
            .Subscribe((_) => {
                mImg.sprite = targetImg.sprite;
            }).AddTo(this);
    }
}
