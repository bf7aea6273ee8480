/*
 * Drives the look of one toolbar tab. Hovering shows a "Line" child and tints the "Text" title
 * blue, leaving hides the line and sets the title grey, and a click passes this tab to the
 * UserInfoToolbar given to Init. OnSelect and UnSelect switch the selected state; while selected,
 * hover and exit styling is ignored and a "ClickLine" child is shown. Child objects are looked up
 * on first use and then cached.
 */
using UnityEngine;
using UniRx;
using UniRx.Triggers;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using LitJson;

public class InfoButtonEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private UserInfoToolbar mUserInfoToolbar;
    public FeaturesPanel.InfoType mInfoType { get; private set; }

    private GameObject mPrivateEnterLineGo;
    private GameObject mPrivateClickLineGo;
    private Text txt_PrivateTittle;
    private Button btn_Info;

    private bool isSelect;

    /// <summary>
    /// Channels are scaled from 0–255 to Unity's 0–1 range, so 70 becomes about 0.27.
    /// </summary>
    private Color blueColor = new Color(70f / 255f, 130 / 255f, 227f / 255f);
    private Color defaultColor = new Color(118f / 255f, 109f / 255f, 109f / 255f);

    private GameObject mEnterLineGo
    {
        get
        {
            if (!mPrivateEnterLineGo)
            {
                mPrivateEnterLineGo = transform.Find("Line").gameObject;
            }
            return mPrivateEnterLineGo;
        }
    }

    private GameObject mClickLineGo
    {
        get
        {
            if (!mPrivateClickLineGo)
            {
                mPrivateClickLineGo = transform.Find("ClickLine").gameObject;
            }
            return mPrivateClickLineGo;
        }
    }
    private Text txt_Tittle
    {
        get
        {
            if (!txt_PrivateTittle)
            {
                txt_PrivateTittle = transform.Find("Text").GetComponent<Text>();
            }
            return txt_PrivateTittle;
        }
    }

    void Start()
    {
        btn_Info = GetComponent<Button>();
        btn_Info.onClick.AddListener(OnClick);
        // Applies the unhovered look at startup, so the title starts in the default color with the
        // hover line hidden.
        OnExit();
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        OnEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        OnExit();
    }

    private void OnClick()
    {
        // Clicks before Init do nothing because no toolbar has been set yet.
        if (mUserInfoToolbar)
        {
            mUserInfoToolbar.SetCurrentEffect(this);
        }
    }

    private void OnEnter()
    {
        if (isSelect)
        {
            return;
        }
        mEnterLineGo.Show();
        txt_Tittle.color = blueColor;
    }

    private void OnExit()
    {
        if (isSelect)
        {
            return;
        }
        mEnterLineGo.Hide();
        txt_Tittle.color = defaultColor;
    }
    public void Init(UserInfoToolbar userInfoToolbar, FeaturesPanel.InfoType infoType)
    {
        mUserInfoToolbar = userInfoToolbar;
        mInfoType = infoType;
    }

    public void OnSelect()
    {
        // OnExit must run before isSelect is set, because it returns early once selected and the
        // hover styling would otherwise stay on.
        OnExit();
        isSelect = true;
        mClickLineGo.Show();
    }

    public void UnSelect()
    {
        isSelect = false;
        mClickLineGo.Hide();
    }
}
