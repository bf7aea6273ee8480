/*
 * Shows a message list filtered as all, system or personal. Each filter button, and the first
 * Update after each enable, calls MsgClick. MsgClick highlights the chosen button, sets the title
 * and requests that list type from userInfo. callback then destroys the old items, parses the
 * response into a MessageListBean and clones the hidden MsgItem template once per message.
 * Clicking an unread item hides its marker, reports it read and flags it locally, so later clicks
 * send nothing.
 */
using System;
using MVCS;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class MsgInfoView : BaseInfoView
{
    #region 控件
    private Button btn_SystemMsg;
    private Button btn_PersonMsg;
    private Button btn_AllMsg;

    private Text txt_Tittle;
    private Text txt_NoMsg;
    private GameObject msgHolder;

    private GameObject mItemObj;
    private Transform mContent;
    #endregion

    #region 字段
    /// <summary>
    /// Cleared in OnDisable, so the next Update after re-enabling loads the full list again.
    /// </summary>
    private bool isEnter;
    /// <summary>
    /// These integer values are sent as the request's list type, so ALL goes out as -1.
    /// </summary>
    public enum MsgType
    {
        ALL = -1,
        SYSTEM = 0,
        PERSON = 1,
    }

    /// <summary>
    /// Highlight is grey at 195/255 per channel with half alpha; normal is white with half alpha.
    /// </summary>
    private Color highLightColor = new Color(195f / 255f, 195f / 255f, 195f / 255f, 0.5f);
    private Color normalColor = new Color(1, 1, 1, 0.5f);
    #endregion

    #region 生命周期
    private void Start()
    {
        initViews();
        initListener();
    }


    /// <summary>
    /// Start has run by the first Update, so the views exist when the first load fires here.
    /// </summary>
    void Update()
    {

        if (!isEnter)
        {
            MsgClick(MsgType.ALL);
            isEnter = true;
        }
    }

    void OnDisable()
    {
        isEnter = false;
    }
    #endregion

    #region 控件初始化及监听
    private void initViews()
    {
        Transform panelTrans = transform.Find("Viewport/Content/Panel");

        btn_AllMsg = panelTrans.Find("LeftMsgHolder/Btn_AllMsg").GetComponent<Button>();
        btn_SystemMsg = panelTrans.Find("LeftMsgHolder/Btn_SystemMsg").GetComponent<Button>();
        btn_PersonMsg = panelTrans.Find("LeftMsgHolder/Btn_PersonMsg").GetComponent<Button>();

        txt_Tittle = panelTrans.Find("RightMsgHolder/Txt_Tittle").GetComponent<Text>();
        txt_NoMsg = panelTrans.Find("RightMsgHolder/Text").GetComponent<Text>();
        msgHolder = panelTrans.Find("RightMsgHolder/Scroll View_Msg").gameObject;
        mContent = msgHolder.transform.Find("Viewport/Content");
        // This child is the clone template; it stays hidden and recycleMsgItem skips it.
        mItemObj = mContent.Find("MsgItem").gameObject;

        mItemObj.Hide();
    }

    private void initListener()
    {
        btn_AllMsg.OnClickAsObservable().Subscribe(_ =>
        {
            MsgClick(MsgType.ALL);
        });

        btn_SystemMsg.OnClickAsObservable().Subscribe(_ =>
        {
            MsgClick(MsgType.SYSTEM);
        });

        btn_PersonMsg.OnClickAsObservable().Subscribe(_ =>
        {
            MsgClick(MsgType.PERSON);
        });
    }
    #endregion

    #region 按钮事件
    private void MsgClick(MsgType type)
    {
        // All three buttons return to normalColor first, so only the chosen one stays highlighted.
        resetColor();
        switch (type)
        {
            case MsgType.SYSTEM:
                txt_Tittle.text = "系统消息";
                btn_SystemMsg.GetComponent<Image>().color = highLightColor;
                break;

            case MsgType.PERSON:
                txt_Tittle.text = "个人消息";
                btn_PersonMsg.GetComponent<Image>().color = highLightColor;
                break;

            case MsgType.ALL:
                txt_Tittle.text = "全部消息";
                btn_AllMsg.GetComponent<Image>().color = highLightColor;
                break;

            default:
                break;
        }

        requsetMsg(type);
    }
    #endregion

    #region 请求消息列表
    private void resetColor()
    {
        btn_SystemMsg.GetComponent<Image>().color = normalColor;
        btn_PersonMsg.GetComponent<Image>().color = normalColor;
        btn_AllMsg.GetComponent<Image>().color = normalColor;
    }

    private void requsetMsg(MsgType type)
    {
        // callback runs with the raw response string once the request completes.
        ControllerManager.Instance.view.userInfo.GetMsgList((int)type, callback);
        Debug.Log("请求消息类型" + type);
    }
    #endregion

    #region 生成消息列表
    private void callback(string responseStr)
    {

        // 防止Item被重复创建
        Debug.Log(responseStr);
        // Old items are removed before parsing, so the empty and filled cases both start from only
        // the template. Destroy is deferred, so the loop sees a steady child count.
        recycleMsgItem();

        MessageListBean.status = 1;
        MessageListBean msgListBean = new MessageListBean(responseStr);

        Debug.Log("数据长度" + msgListBean.size);

        // size is a string that is parsed here. Zero shows the no-message text and hides the
        // scroll view.
        if (int.Parse(msgListBean.size) == 0)
        {
            txt_NoMsg.gameObject.Show();
            msgHolder.Hide();
            return;
        }

        txt_NoMsg.gameObject.Hide();
        msgHolder.Show();

        generateMsgItems(msgListBean);
    }

    private void generateMsgItems(MessageListBean msgListBean)
    {
        // data is indexed up to the parsed size, so it must hold at least that many entries.
        for (int i = 0; i < int.Parse(msgListBean.size); i++)
        {
            GameObject childItem = Instantiate(mItemObj);
            MessageBean msgBean = msgListBean.data[i];
            childItem.name = msgBean.Id.ToString();

            childItem.Show();
            // Passing false keeps the clone's local layout values instead of its world position.
            childItem.transform.SetParent(mContent, false);
            Text title = childItem.transform.Find("Txt_Tittle").GetComponent<Text>();
            title.text = msgBean.Title;
            Text content = childItem.transform.Find("Txt_Content").GetComponent<Text>();
            content.text = msgBean.Content;
            Text time = childItem.transform.Find("Txt_Timer").GetComponent<Text>();

            // CreateTime goes through TimeStamp.GetTime and is shown as year, month and day.
            time.text = TimeStamp.GetTime(msgBean.CreateTime).ToString("yyyy年MM月dd日");

            if (msgBean.IsRead == 0)
            {
                childItem.transform.Find("ReadStatus").gameObject.Show();
            }

            Button itemBtn = childItem.GetComponent<Button>();

            // msgBean and childItem are declared inside the loop body, so each listener captures
            // its own item. Setting IsRead to 1 makes later clicks on that item do nothing.
            itemBtn.onClick.AddListener(() =>
            {
                if (msgBean.IsRead == 0)
                {
                    childItem.transform.Find("ReadStatus").gameObject.Hide();
                    readData(msgBean.Id);
                    msgBean.IsRead = 1;
                }
            });
        }
    }

    private void recycleMsgItem()
    {
        for (int i = 0; i < mContent.childCount; i++)
        {
            GameObject childObj = mContent.GetChild(i).gameObject;

            // The template is skipped so it survives to be cloned again.
            if (childObj == mItemObj)
            {
                continue;
            }

            Destroy(childObj);
        }
    }

    private void readData(long id)
    {
        ControllerManager.Instance.view.userInfo.ReadMsg(id);
    }
    #endregion
}
