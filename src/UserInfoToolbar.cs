/*
 * Side toolbar for the user info panel with six effect buttons, of which at most one is selected.
 * Awake finds the buttons, binds each one to this toolbar and an InfoType, and unselects them all.
 * SetCurrentEffect unselects the previous button, selects the new one and asks the UserInfoPanel
 * to show that type's page. SetUserInfo must run before any selection, because SetCurrentEffect
 * uses the panel. Disabling returns to the master page and closes the editor panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoToolbar : MonoBehaviour
{

    private UserInfoPanel mUserInfoPanel;

    #region 成员背景特效
    private InfoButtonEffect mMasterEffectInfo;
    private InfoButtonEffect mDataEffectInfo;
    private InfoButtonEffect mWalletEffectInfo;
    private InfoButtonEffect mSafeEffectInfo;
    private InfoButtonEffect mMsgEffectInfo;
    private InfoButtonEffect mVerifiedEffectInfo;

    /// <summary>
    /// 当前背景特效
    /// </summary>
    private InfoButtonEffect currentEffectInfo;
    #endregion

    #region 成员
    private Button btn_ClosePanel;
    private Button btn_SignOut;
    private Image Img_Icon;
    #endregion
    /// <summary>
    /// 初始化成员背景特效
    /// </summary>
    private void Awake()
    {
        Transform groupTrans = transform.Find("Group");

        mMasterEffectInfo = groupTrans.Find("Btn_Master").GetComponent<InfoButtonEffect>();
        mDataEffectInfo = groupTrans.Find("Btn_Data").GetComponent<InfoButtonEffect>();
        mWalletEffectInfo = groupTrans.Find("Btn_Wallet").GetComponent<InfoButtonEffect>();
        mSafeEffectInfo = groupTrans.Find("Btn_Safe").GetComponent<InfoButtonEffect>();
        mMsgEffectInfo = groupTrans.Find("Btn_Msg").GetComponent<InfoButtonEffect>();
        mVerifiedEffectInfo = groupTrans.Find("Btn_Verified").GetComponent<InfoButtonEffect>();

        Init();
    }

    #region 初始化
    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        btn_ClosePanel = transform.Find("Btn_Close").GetComponent<Button>();
        btn_ClosePanel.onClick.AddListener(() =>
        {
            // Hides the toolbar's parent object rather than the toolbar alone.
            transform.parent.gameObject.Hide();
        });

        // Each button gets this toolbar and its own type; SetCurrentEffect later reads the
        // button's mInfoType.
        mMasterEffectInfo.Init(this, FeaturesPanel.InfoType.MASTER);
        mDataEffectInfo.Init(this, FeaturesPanel.InfoType.DATA);
        mWalletEffectInfo.Init(this, FeaturesPanel.InfoType.WALLET);
        mSafeEffectInfo.Init(this, FeaturesPanel.InfoType.SAFE);
        mMsgEffectInfo.Init(this, FeaturesPanel.InfoType.MSG);
        mVerifiedEffectInfo.Init(this, FeaturesPanel.InfoType.VERIFIED);

        mMasterEffectInfo.UnSelect();
        mDataEffectInfo.UnSelect();
        mWalletEffectInfo.UnSelect();
        mSafeEffectInfo.UnSelect();
        mMsgEffectInfo.UnSelect();
        mVerifiedEffectInfo.UnSelect();

        btn_SignOut = transform.Find("UserIcon/Btn_Quit").GetComponent<Button>();

        btn_SignOut.onClick.AddListener(() =>
        {
        });
    }
    #endregion

    /// <summary>
    /// 设置当前的点击控件的特效
    /// </summary>
    public void SetCurrentEffect(InfoButtonEffect infoEffect)
    {
        if (currentEffectInfo)
        {
            currentEffectInfo.UnSelect();
        }
        currentEffectInfo = infoEffect;
        currentEffectInfo.OnSelect();

        // Uses mUserInfoPanel, so SetUserInfo has to have assigned it first.
        mUserInfoPanel.ShowCurrentPage(currentEffectInfo.mInfoType);
    }

    /// <summary>
    /// 设置用户信息
    /// </summary>
    /// <param name="userInfoPanel">User info panel.</param>
    public void SetUserInfo(UserInfoPanel userInfoPanel)
    {
        mUserInfoPanel = userInfoPanel;
        // Selects the master button right away, which also shows the master page.
        SetCurrentEffect(mMasterEffectInfo);
    }

    /// <summary>
    /// 重置背景特效
    /// </summary>
    void OnDisable()
    {
        // Reselects the master button, showing the master page again, before the editor panel is
        // closed.
        SetCurrentEffect(mMasterEffectInfo);
        mUserInfoPanel.CloseEditorPanel();
    }
}
