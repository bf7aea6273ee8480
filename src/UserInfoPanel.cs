/*
 * User profile screen that wires together a features panel, a toolbar, a lazily found profile
 * editor and a pay panel, and registers itself on the ControllerManager view in Awake. Edits
 * follow one path. EditorUserMsg stores a close action and opens the editor, then CommitData runs
 * that action once, hides the editor and sends the data through the stores manager. GetUserInfo
 * then reloads the profile after half a second and refreshes the views. Cancel and ShowCurrentPage
 * let the editor's CheckData decide whether to leave now or later through the callback they pass
 * it.
 */
using LitJson;
using Manager;
using MVCS;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UserInfoPanel : MVCS.UIPanel, IUpdateUserData
{
    #region 变量
    private ControllerManager controller;
    private StoresManager storesManager;
    private FeaturesPanel mFeaturePanel;
    private UserInfoToolbar mToolbar;
    private EditorUserInfoPanel mPrivateEditorPanel;
    private PayPanel mPayPanel;
    private Action closeCallback;
    private IPay iPay;
    #endregion
    /// <summary>
    /// Found on first use and given this panel once; later reads reuse the cached reference.
    /// </summary>
    private EditorUserInfoPanel mEditorPanel
    {
        get
        {
            if (!mPrivateEditorPanel)
            {
                mPrivateEditorPanel = transform.Find("Mask/EditorPanel").GetComponent<EditorUserInfoPanel>();
                mPrivateEditorPanel.SetUserInfo(this);
            }
            return mPrivateEditorPanel;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void Awake()
    {
        storesManager = ControllerManager.Instance.stores;
        ControllerManager.Instance.view.userInfo = this;
    }

    protected override void Start()
    {
        base.Start();
        // iPay stays null when no object named "Stores" exists, and Pay relies on it.
        if (GameObject.Find("Stores"))
        {
            iPay = GameObject.Find("Stores").GetComponent<IPay>();
        }
    }

    private void OnEnable()
    {
        // The page type is 2D while this panel is enabled and goes back to 3D when it is disabled.
        PublicAttribute.mPageType = EnumController.PageType.TwoD;
    }

    private void OnDisable()
    {
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
    }

    /// <summary>
    /// 初始化监听
    /// </summary>
    protected override void InitListener()
    {
    }

    /// <summary>
    /// 初始化ui
    /// </summary>
    protected override void InitViews()
    {
        mFeaturePanel = transform.Find("FeaturesPanel").GetComponent<FeaturesPanel>();
        mFeaturePanel.SetUserInfo(this);
        mToolbar = transform.Find("Toolbar").GetComponent<UserInfoToolbar>();
        mToolbar.SetUserInfo(this);
        mPayPanel = transform.Find("PayPanel").GetComponent<PayPanel>();
        controller = ControllerManager.Instance;
        controller.controllerCommon.InitScenceView();
    }

    public void ShowCurrentPage(FeaturesPanel.InfoType infoType)
    {
        Action callback = () =>
        {
            mFeaturePanel.SetCurrentInfoView(infoType);
            mEditorPanel.Hide();
        };
        // An open editor may hold unsaved input, so the switch runs now only if CheckData returns
        // true; otherwise it is left to the callback handed over.
        if (mEditorPanel.GetStatus())
        {
            if (mEditorPanel.CheckData(callback))
            {
                callback();
            }
        }
        else
        {
            callback();
        }

    }

    public void EditorUserMsg(Action callback)
    {
        closeCallback = callback;
        mEditorPanel.Show();
    }

    public void CommitData(string userData, byte[] buffer = null, string fileName = "")
    {
        // The close action runs at most once and is cleared before the data is sent.
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
        mEditorPanel.Hide();
        EditorUserInfo(userData, buffer, fileName);
    }

    internal void Pay()
    {
        // Each goods bean passed back is added to the pay panel, and the panel is shown once the
        // request has been made.
        iPay.GoodList(goodsBean =>
        {
            mPayPanel.AddGoodsItem(goodsBean);
        });
        mPayPanel.Show();
    }

    internal void ClosePayPanel()
    {
        mPayPanel.Hide();
    }

    public void Cancel()
    {
        Action callBack = () =>
        {
            if (closeCallback != null)
            {
                closeCallback();
                closeCallback = null;
            }
            // Hides the editor object directly instead of through its Hide method.
            GameObjectExpansion.Hide(mEditorPanel.gameObject);
        };
        if (mEditorPanel.CheckData(callBack))
        {
            callBack();
        }
    }

    internal void CloseEditorPanel()
    {
        mEditorPanel.Hide();
        mFeaturePanel.SetCurrentInfoView(FeaturesPanel.InfoType.MASTER);
    }

    public void CancelResult()
    {
        // Does the same as Cancel's action, without the CheckData check.
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
        GameObjectExpansion.Hide(mEditorPanel.gameObject);
    }

    public void UpdateUserData()
    {
        mFeaturePanel.UpdateUserData();
    }

    public void EditorUserInfo(string userData, byte[] buffer = null, string fileName = "")
    {
        // Without a stores manager, the edit is silently dropped.
        if (!storesManager)
        {
            return;
        }
        storesManager.EditUserInfo(userData, GetUserInfo, ResultData, buffer, fileName);
    }

    public void ResultData(string result)
    {
        // The reply carries "data" and "seqId"; data is decoded with the seqId and parsed again,
        // and any status other than 1 shows its info as a two-second toast.
        JsonData jsonData = JsonMapper.ToObject(result);
        string data = ToolsCommon.DecodeData(jsonData["data"].ToString(), jsonData["seqId"].ToString(), true);
        JsonData msg = JsonMapper.ToObject(data);
        if (int.Parse(msg["status"].ToString()) != 1)
        {
            controller.view.hintCanvas.ToastPanel(msg["info"].ToString(), 2f);
        }

    }

    public void GetUserInfo()
    {
        // The reload starts after 0.5 seconds; only status 1 replaces Constant.USER_BEAN and
        // refreshes the toolbar and feature panel, while other replies are only logged.
        Action callback = () =>
        {
            storesManager.GetUserInfo((response) =>
            {
                Debug.Log("GetUserInfo结果：" + response);
                UserBean userBean = new UserBean(response);
                if (userBean.Status == 1)//如果成功
                {
                    Constant.USER_BEAN = userBean;
                    ControllerManager.Instance.tool.UpdateUserData();
                    UpdateUserData();
                }
            });
        };
        ToolsCommon.DelayedTime(0.5f, callback);
    }

    public void GetMsgList(int type, Action<string> callback)
    {
        storesManager.GetMsgList(JsonUtils.GetMsgParameter(type), callback);
    }

    /// <summary>
    /// 修改消息已经通知
    /// </summary>
    public void ReadMsg(long msgId)
    {
        // Built by concatenation, so msgId 42 gives {"mid":42}.
        string jsonStr = "{\"mid\":" + msgId + "}";
        storesManager.MsgRead(jsonStr);
    }

    /// <summary>
    /// 反馈回传
    /// </summary>
    public void FeedbackAdd(string jsonStr, List<ImgData> dataList)
    {
        storesManager.FeedbackAdd(jsonStr, dataList);
    }
}
