/*
 * One quick-picture thumbnail. It shows an icon and a number and forwards click counts to the
 * QuickPictureFlag on its "Img_Icon" child. Its id comes from the third underscore-separated part
 * of the GameObject name. The number exists only as the text of "Txt_Num": GetNum parses it back,
 * so SetNum and DecreaseNum work from the displayed value. Start watches the sibling index every
 * frame, and when it changes the number is refreshed to the model's weight + 1 for this id.
 * Children are found lazily through caching properties.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;
using UniRx;

public class QuickPictureItem : MonoBehaviour
{
    /// <summary>
    /// Zero means not parsed yet; GetId parses it on demand.
    /// </summary>
    public long id;
    [HideInInspector]
    public DB_SigPictrureBean sigPictureBean;
    public int mExistFlag { get; private set; }

    ///////!!!性能///////
    GameObject mPrivateRawImg;
    GameObject mPrivateEditorGo;
    QuickPictureFlag mPrivateQuickPictureFlag;
    Image mPrivateIconImg;
    DoubleClikeButton mPrivateDoubleButton;
    Text mPrivateTxt_Num;
    /// <summary>
    /// Each property runs Find once and caches the result. "Txt_Num" lives under "Img_Icon", not
    /// directly under this transform.
    /// </summary>
    public Image mIconImg { get { if (!mPrivateIconImg) { mPrivateIconImg = transform.Find("Img_Icon").GetComponent<Image>(); } return mPrivateIconImg; } }
    Text mTxt_Num { get { if (!mPrivateTxt_Num) { mPrivateTxt_Num = mIconImg.transform.Find("Txt_Num").GetComponent<Text>(); } return mPrivateTxt_Num; } }
    public DoubleClikeButton mDoubleButton { get { if (!mPrivateDoubleButton) { mPrivateDoubleButton = transform.Find("Img_Icon").GetComponent<DoubleClikeButton>(); } return mPrivateDoubleButton; } }
    GameObject mRawImgGo { get { if (!mPrivateRawImg) { mPrivateRawImg = transform.Find("RawImg_BG").gameObject; } return mPrivateRawImg; } }
    GameObject mEditorGo { get { if (!mPrivateEditorGo) { mPrivateEditorGo = transform.Find("Img_Icon/Editor").gameObject; } return mPrivateEditorGo; } }
    QuickPictureFlag mQuickPictureFlag { get { if (!mPrivateQuickPictureFlag) { mPrivateQuickPictureFlag = transform.Find("Img_Icon").GetComponent<QuickPictureFlag>(); } return mPrivateQuickPictureFlag; } }
    int childIndex;

    void Start()
    {
        childIndex = transform.GetSiblingIndex();
        // A name such as "a_b_42" splits to ["a","b","42"], giving id 42. Fewer than three parts
        // or a non-numeric third part throws.
        id = long.Parse(gameObject.name.Split('_')[2]);
        //变更监听
        Observable.EveryUpdate().Where(_ => (childIndex!= transform.GetSiblingIndex())).Subscribe(_ => {
            DB_SigPictrureBean temBean = MVCS.ControllerManager.Instance.mode.SelectSigPictureFromID(id);
            // A weight of 3 displays "4". A null bean from the model would throw here.
            SetNum(temBean.weight+1);
            // The cached index is updated after the refresh, so one move triggers one refresh.
            childIndex = transform.GetSiblingIndex();
        }).AddTo(this);

    }

    void SetIcon(Sprite sprite)
    {
        if (!sprite)
            return;
        mIconImg.sprite = sprite;
    }

    void IsExistStoryboard(int num, bool show)
    {
        // Calls to this overload always make the number text visible.
        mTxt_Num.gameObject.Show();
        SetNum(num);
    }

    public void SetRawImgGo(bool isImgGo)
    {
        mRawImgGo.SetActive(isImgGo);
    }
    public void SetNum(int num)
    {
        // An empty or non-numeric text parses to 0, so SetNum(0) leaves such text unchanged.
        if (GetNum() != num)
            mTxt_Num.text = num.ToString();
    }

    public void InitData(Sprite sprite, int num)
    {
        SetIcon(sprite);
        IsExistStoryboard(num, num > 0);
    }

    public void ImportStoryboard()
    {
    }

    public void ReloadStoryboard(int num)
    {
        IsExistStoryboard(num, true);
    }

    public void UpdateNum(int num)
    {
        SetNum(num);
    }
    public void DecreaseNum()
    {
        // Text "5" becomes "4". Unparsable text counts as 0 and becomes "-1".
        SetNum(GetNum()-1);
    }

    public void RemoveStoryboard()
    {
        IsExistStoryboard(0, false);
    }

    public void SetEditorStatus(bool isShow)
    {
        mEditorGo.NodityActiveStatus(isShow);
    }

    void OnSigleClick()
    {
        mQuickPictureFlag.SetFlag(QuickPictureFlag.Flag.CLICK);
    }

    void OnDoubleClick()
    {
        mQuickPictureFlag.SetFlag(QuickPictureFlag.Flag.CLICK_DOUBLE);
    }

    public void OnClick(int clickCount)
    {
        // Only counts 1 and 2 change the flag. Any other count is ignored.
        switch (clickCount) 
        {
            case 1:
                OnSigleClick();
                break;
            case 2:
                OnDoubleClick();
                break;
            default:
                break;
        }
    }




    public bool IsExistStoryboard()
    {
        // Both conditions are needed: an inactive thumbnail reports false whatever its flag.
        if (gameObject.activeSelf && mExistFlag != 0)
            return true;
        return false;
    }

    void UpdateWeight() 
    {
    }




    public void ResetFlag()
    {
        mQuickPictureFlag.SetFlag(QuickPictureFlag.Flag.DEFAUT);
    }

    public int GetFlag()
    {
        return mQuickPictureFlag.GetFlag();
    }
    public long GetId()
    {
        // Parses here if called before Start. A real id of 0 is parsed again on every call.
        if (id == 0)
            id = long.Parse(gameObject.name.Split('_')[2]); 
        return id;
    }

    public int GetNum()
    {
        int num = 0;
        // TryParse leaves num at 0 on failure.
        int.TryParse(mTxt_Num.text,out num);
        return num;
    }

    public void SetSubIndex(int index) {
        // Moving the sibling index also triggers Start's watcher on the next frame, which
        // refreshes the number from the model.
        transform.SetSiblingIndex(index);
    }

    public int GetSubIndex() {
        return transform.GetSiblingIndex();
    }

    public void DelayOrderBy() { 
    }

    public void Delete() {
        Debug.Log("!!!!!!!!"+GetId());
        // Hands this item to the controller to decrease its number.
        MonoSingleton<QuickPictureSelectController>.Instance.swDecreaseNum(this);
    }
}
