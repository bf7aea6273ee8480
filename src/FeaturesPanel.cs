/*
 * Holds six profile pages, found as named child objects, and switches between them by InfoType,
 * unselecting the previous page before selecting the new one. Edit and pay requests from the pages
 * are passed on to the UserInfoPanel given through SetUserInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class FeaturesPanel : MonoBehaviour {
    public enum InfoType {
        MASTER,
        DATA,
        WALLET,
        SAFE,
        MSG,
        VERIFIED
    }
    UserInfoPanel mUserInfoPanel;

    BaseInfoView mMasterInfoView;
    BaseInfoView mDataInfoView;
    BaseInfoView mWalletInfoView;
    BaseInfoView mSafeInfoView;
    BaseInfoView mMsgInfoView;
    BaseInfoView mVerifiedInfoView;

    BaseInfoView currentInfoView;

    /// <summary>
    /// Filled once in Awake with one entry per InfoType. Dictionary.Add would throw if Init ran a
    /// second time.
    /// </summary>
    Dictionary<InfoType, BaseInfoView> mInfoDict = new Dictionary<InfoType, BaseInfoView> ();

    #region Mono
    void Awake () {
        Init ();
    }
    #endregion
    /// <summary>
    /// Each field is typed as BaseInfoView but is found as its concrete subclass, which
    /// UpdateUserData later casts back to.
    /// </summary>
    void Init () {
        mMasterInfoView = transform.Find ("Scroll View_Master").GetComponent<MasterInfoView> ();
        mDataInfoView = transform.Find ("Scroll View_Data").GetComponent<DataInfoView> ();
        mWalletInfoView = transform.Find ("Scroll View_Wallet").GetComponent<WalletInfoView> ();
        mSafeInfoView = transform.Find ("Scroll View_Safe").GetComponent<SafeInfoView> ();
        mMsgInfoView = transform.Find ("Scroll View_Msg").GetComponent<MsgInfoView> ();
        mVerifiedInfoView = transform.Find ("Scroll View_Verified").GetComponent<VerifiedInfoView> ();

        mInfoDict.Add (InfoType.MASTER, mMasterInfoView);
        mInfoDict.Add (InfoType.DATA, mDataInfoView);
        mInfoDict.Add (InfoType.WALLET, mWalletInfoView);
        mInfoDict.Add (InfoType.SAFE, mSafeInfoView);
        mInfoDict.Add (InfoType.MSG, mMsgInfoView);
        mInfoDict.Add (InfoType.VERIFIED, mVerifiedInfoView);
    }

    /// <summary>
    /// 设置当前页面
    /// </summary>
    public void SetCurrentInfoView (InfoType infoType) {
        // Unity's bool conversion also treats a destroyed view as absent.
        if (currentInfoView) {
            currentInfoView.UnSelect ();
        }
        // If the type has no entry, currentInfoView still points at the page that was just
        // unselected.
        if (mInfoDict.ContainsKey (infoType)) {
            currentInfoView = mInfoDict[infoType];
            currentInfoView.OnSelect ();
        }
    }

    /// <summary>
    /// 用户点击编辑
    /// </summary>
    public void EditorUserMsg () {
        Debug.Log ("EditorUserMsg()");
        // The lambda reads currentInfoView when it runs, so it re-shows whichever page is current
        // at that moment.
        mUserInfoPanel.EditorUserMsg (() => {
            currentInfoView.gameObject.Show ();
        });
        // A page must have been selected first; if currentInfoView is null this line throws.
        currentInfoView.UnSelect ();
    }

    public void UpdateUserData () {
        (mMasterInfoView as MasterInfoView).UpdateUserData ();
        (mDataInfoView as DataInfoView).UpdateUserData ();
    }
    public void SetUserInfo (UserInfoPanel userInfoPanel) {
        mUserInfoPanel = userInfoPanel;
    }

    public void Pay()
    {
        mUserInfoPanel.Pay();
    }
}
