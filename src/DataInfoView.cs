/*
 * Fills a read-only profile page from Constant.USER_BEAN.userData and sends edit-button clicks to
 * the parent FeaturesPanel. InitView looks up the child widgets only once, guarded by isInit, so
 * UpdateUserData can also be called from FeaturesPanel.UpdateUserData before Start has run. An
 * empty province and a zero birthday are shown as a fixed placeholder string.
 */
using UnityEngine;
using UnityEngine.UI;
public class DataInfoView : BaseInfoView
{
    private Button btn_Editor;
    private Text txt_Name;
    private Text txt_Id;
    private Text txt_Account;
    private Text txt_Adress;
    private Text txt_Birthday;
    private Image img_Icon;
    private bool isSame;
    private bool isInit;

    #region MonoBehavior

    void Start () {
        InitView ();
        UpdateUserData ();
    }
    #endregion
    /// <summary>
    /// Paths are relative to mContentTrans from BaseInfoView. If a child is missing, Find returns
    /// null and the GetComponent call on it throws.
    /// </summary>
    void InitView () {
        if (!isInit) {
            btn_Editor = mContentTrans.Find ("Panel/BaseHolder/Btn_Editor").GetComponent<Button> ();
            btn_Editor.onClick.AddListener (OnEditorClick);
            Transform nameHolder = mContentTrans.Find ("Panel/BaseHolder/NameHolder");
            txt_Name = nameHolder.Find ("Txt_Name").GetComponent<Text> ();
            txt_Id = mContentTrans.Find ("Panel/BaseHolder/IDHolder/Txt_ID").GetComponent<Text> ();
            txt_Account = mContentTrans.Find ("Panel/BaseHolder/AccountHolder/Txt_Account").GetComponent<Text> ();;
            txt_Adress = mContentTrans.Find ("Panel/BaseHolder/LocalHolder/Txt_Local").GetComponent<Text> ();
            txt_Birthday = mContentTrans.Find ("Panel/BaseHolder/BirthHolder/Txt_Birth").GetComponent<Text> ();
            img_Icon = mContentTrans.Find ("Panel/BaseHolder/IconHolder/Img_Icon").GetComponent<Image> ();
            isInit = true;
        }

    }

    /// <summary>
    /// Expects the FeaturesPanel on this view's parent. Its EditorUserMsg opens the editor through
    /// UserInfoPanel and unselects the current page.
    /// </summary>
    void OnEditorClick () {
        transform.parent.GetComponent<FeaturesPanel> ().EditorUserMsg ();
    }
    public void UpdateUserData () {
        // With no user data the method returns early, so the texts keep whatever they showed last.
        if (Constant.USER_BEAN == null) {
            return;
        }
        InitView ();
        txt_Name.text = Constant.USER_BEAN.userData.NickName;
        txt_Id.text = Constant.USER_BEAN.userData.Id.ToString ();
        txt_Account.text = Constant.USER_BEAN.userData.Phone;

        if (!string.IsNullOrEmpty (Constant.USER_BEAN.userData.Province)) {
            txt_Adress.text = Constant.USER_BEAN.userData.Province;
        } else {
            txt_Adress.text = "未填写";
        }

        // Zero counts as "not set". Otherwise the timestamp's decimal string goes through
        // TimeStamp.GetTime and is formatted as yyyy-MM-dd, so 5 March 1990 shows as "1990-03-05".
        if (Constant.USER_BEAN.userData.Birthday != 0) {
            string mTime = TimeStamp.GetTime (Constant.USER_BEAN.userData.Birthday.ToString ()).ToString ("yyyy-MM-dd");
            txt_Birthday.text = mTime;

        } else {
            txt_Birthday.text = "未填写";
        }
    }
}
