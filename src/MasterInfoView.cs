/*
 * A summary page showing the user's name, ID, avatar, membership status and a coupon code, with
 * buttons to edit the profile, pay for membership and copy the coupon. Awake looks up widgets
 * under mContentTrans and binds the listeners. Each OnEnable refreshes the texts from Constant, so
 * showing the page again picks up changed data. Edit and pay clicks go through the FeaturesPanel
 * on the parent.
 */
using UnityEngine;
using UnityEngine.UI;
public class MasterInfoView : BaseInfoView
{
    private Image img_Icon;
    private Text txt_Name;
    private Text txt_Id;
    private Text txt_User;
    private Button btn_Editor;

    private Text txt_VipTime;
    private Text txt_UserType;
    private Text txt_Vip;

    private Button btn_Vip;

    private Text txt_OpenVip;
    private Button btn_OpenVip;

    private SpeedTittleGroup mSpeedTittleGroup;

    private Text coupons;
    private Button copyButton;
    /// <summary>
    /// A TextEditor used only as a clipboard helper; SetUserTypeText sets its text.
    /// </summary>
    TextEditor te = new TextEditor();

    #region MonoBehavior
    private void Awake () {
        Transform msgPanelTf = mContentTrans.Find ("MsgPanel/UserPanel");
        img_Icon = msgPanelTf.Find ("Img_Icon").GetComponent<Image> ();
        txt_Name = msgPanelTf.Find ("Txt_Name").GetComponent<Text> ();
        txt_Id = msgPanelTf.Find ("Txt_ID").GetComponent<Text> ();
        btn_Editor = msgPanelTf.Find ("Btn_Edtior").GetComponent<Button> ();
        txt_VipTime = msgPanelTf.Find ("Txt_VipTime").GetComponent<Text> ();
        Transform vipPanelTf = mContentTrans.Find ("MsgPanel/VipPanel");
        txt_UserType = vipPanelTf.Find ("Txt_UserType").GetComponent<Text> ();
        btn_Vip = vipPanelTf.Find ("Btn_VIP").GetComponent<Button> ();
        Transform vipHolderTf = mContentTrans.Find ("VipPanel/VipHolder");
        btn_OpenVip = vipHolderTf.Find ("Btn_Pay").GetComponent<Button> ();
        txt_Vip = vipHolderTf.Find ("Txt_Vip").GetComponent<Text> ();
        txt_OpenVip = btn_OpenVip.transform.Find ("Text").GetComponent<Text> ();

        Transform walletPanelTf = mContentTrans.Find ("MsgPanel/WalletPanel");
        coupons = walletPanelTf.Find ("coupons").GetComponent<Text>();
        copyButton = walletPanelTf.Find ("Copy").GetComponent<Button>();
        mSpeedTittleGroup = walletPanelTf.Find("SpeedTittleGroup").GetComponent<SpeedTittleGroup>();
        InitListener ();
    }
    void OnEnable () {
        SetUserTypeText ();
        UpdateUserData ();
    }
    #endregion
    /// <summary>
    /// Called once from Awake. Each listener looks up FeaturesPanel on the parent at click time,
    /// not when it is bound.
    /// </summary>
    void InitListener () {
        btn_Editor.onClick.AddListener (() => {
            transform.parent.GetComponent<FeaturesPanel> ().EditorUserMsg ();
        });
        btn_OpenVip.onClick.AddListener (() => {
            transform.parent.GetComponent<FeaturesPanel>().Pay();
        });
        // Copies te.text, a prefix plus the coupon as of the last OnEnable. It does not pick up a
        // later change to Constant.Coupons.
        copyButton.onClick.AddListener(()=>{
            mSpeedTittleGroup.ShowContent("已复制");
            te.SelectAll();
            Debug.Log(te.text.ToString());
            te.Copy();
        });
    }
    public void UpdateUserData () {
        if(Constant.USER_BEAN == null)
        {
            return ;
        }
        txt_Name.text = Constant.USER_BEAN.userData.NickName;
        SetIdText(Constant.USER_BEAN.userData.Id.ToString());
        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.Img)) {
            // A cached sprite in Constant.SPRITE_ICON is used before any download. With no image
            // URL the icon is left as it is, even if a sprite is cached.
            if (Constant.SPRITE_ICON != null) {
                img_Icon.sprite = Constant.SPRITE_ICON;
            } else {
                AsyncImageLoader.shareInstance ()
                .loadImageCached (this, Constant.USER_BEAN.userData.Img, img_Icon, null, null);
            }

        }
    }
    void SetIdText (string id) {
        txt_Id.text = string.Format ("ID: {0} [手机号登录]", id);

    }

    void SetUserTypeText () {
        if (Constant.USER_BEAN == null) {
            return;
        }
        // IsVip acts as a flag: 0 selects the ordinary-user and open texts, and any other value
        // selects the member and renew texts.
        txt_UserType.text = Constant.USER_BEAN.userData.IsVip == 0 ? "普通用户" : "会员用户";
        txt_OpenVip.text = Constant.USER_BEAN.userData.IsVip == 0 ? "立即开通" : "立即续费";
        coupons.text = Constant.Coupons;
        te.text = "分镜大师优惠券码："+ coupons.text;
        // VipExpireDate is appended as it is, with no date formatting.
        txt_VipTime.text = "会员有效期：" + Constant.USER_BEAN.userData.VipExpireDate;

    }
}
