/*
 * Holds a thumbnail's integer state and shows it through the Image colour and a "SelectStatusGo"
 * child. SetFlag stores any int. A value of 0 resets to white and hides the status child, 1 turns
 * the image gray, and 2 turns it white. Other values are only stored. Callers read the raw int
 * through GetFlag. The status child and its two images are found on first use and then cached.
 */
using UnityEngine;
using UniRx;
using UnityEngine.UI;

/// <summary>
/// InputKey解析 -= 库存快照操作 -= 更改状态
/// </summary>

public class QuickPictureFlag : MonoBehaviour
{
    /// <summary>
    /// Accepts any int. The enum overload just casts and forwards.
    /// </summary>
    int flag;
    //编辑模式相关
    Image mImg;
    /// <summary>
    /// Channels are divided by 255f because Color takes 0–1 values, for example 182/255f ≈ 0.714.
    /// Alpha defaults to 1.
    /// </summary>
    Color clickColor= new Color(182 / 255f, 182 / 255f, 182 / 255f);
    Color doubleClickColor= new Color(110 / 255f, 160 / 255f, 253 / 255f);
    ///////!!!性能//////
    GameObject mPrivateSelectGo;
    /// <summary>
    /// Lazy lookup: the Find runs on first access, or again if the cached object has been
    /// destroyed, because Unity's bool check treats a destroyed object as false.
    /// </summary>
    GameObject mSelectStatusGo { get { if (!mPrivateSelectGo) { mPrivateSelectGo = transform.Find("SelectStatusGo").gameObject; } return mPrivateSelectGo; } }
    Image[] mSelectImgs = new Image[2];
    #region 操作状态flag
    public enum Flag
    {
        DEFAUT,//默认
        CTRL,//编辑模式
        DRAG,//选中模式(Shift)
        CLICK,//单击
        CLICK_DOUBLE,//双击
    }
    #endregion


    void Start()
    {
        if (!mImg) mImg = GetComponent<Image>();
        Init();


    }

    void Init()
    {
        // Images are looked up again only if a slot is empty. SelectImgColorChange also calls
        // Init, so it works even before Start.
        if (!mSelectImgs[0] || !mSelectImgs[1])
        {
            mSelectImgs[0] = mSelectStatusGo.transform.Find("Img_Top").GetComponent<Image>();
            mSelectImgs[1] = mSelectStatusGo.transform.Find("Img_Bottom").GetComponent<Image>();
        }
    }

    /// <summary>
    /// 更改快照状态flag
    /// </summary>
    /// <param name="flag"></param>
    public void SetFlag(int flag)
    {
        this.flag = flag;
        switch (flag)
        {
            case (int)Flag.DEFAUT:
                ResetFlag();
                break;
            case (int)Flag.CTRL:
                ColorChange(Color.gray);
                break;
            case (int)Flag.DRAG:
                ColorChange(Color.white);
                break;
            case (int)Flag.CLICK:
                break;
            case (int)Flag.CLICK_DOUBLE:
                break;
            default:
                break;
        }
    }
    public void SetFlag(Flag flag)
    {
        int mF = (int)flag;
        SetFlag(mF);
    }

    public int GetFlag()
    {
        return flag;
    }

    void SelectImgColorChange(Color color)
    {
        // Makes sure both images are cached, then shows the status child and tints the top and
        // bottom images the same colour.
        Init();
        mSelectStatusGo.Show();
        for (int i = 0; i < mSelectImgs.Length; i++)
        {
            mSelectImgs[i].color = color;
        }
    }
    void ColorChange(Color targetColor)
    {
        if (!mImg) mImg = GetComponent<Image>();
        // Skips the assignment when the colour already matches.
        if (mImg.color != targetColor)
            mImg.color = targetColor;
    }



    void ResetFlag()
    {
        // Unlike DRAG, which also sets white, a reset also hides the status child.
        ColorChange(Color.white);
        mSelectStatusGo.Hide();
    }
}
