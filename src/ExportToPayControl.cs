/*
 * Drives a paged export panel. Paging tweens the item content up or down by one viewport height,
 * and the content is clamped to its scroll range. Other methods fill text and image widgets: the
 * avatar, nickname and phone come from the shared user bean, the price comes from a goods-list
 * callback, and the item count comes from the story grid. Every call that reaches the image
 * loader, points mirror or view goes through the ControllerManager singleton, which the
 * constructor caches.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.QrCode.Internal;
using LitJson;
using SynlitecImageFilter;
public class ExportToPayControl
{
    private ControllerManager controller;
    private int page;
    /// <summary>
    /// The number of entries in this dictionary, divided by pageCount, gives the page total in
    /// LoadAllImage.
    /// </summary>
    private Dictionary<int, GameObject[]> allExportSubjects = new Dictionary<int, GameObject[]>();
    /// <summary>
    /// This is the number of items per page. ShowNowPageItem also uses it as a threshold: content
    /// with fewer children than this is never scrolled.
    /// </summary>
    public int pageCount = 24;
    /// <summary>
    /// Starts at 1. ShowNowPageItem changes it before its child-count check, so it moves even when
    /// the scroll is skipped.
    /// </summary>
    private int nowpage = 1;
    private Dictionary<int, GameObject> selectExportSubjects = new Dictionary<int, GameObject>();

    public ExportToPayControl()
    {
        controller = Singleton<ControllerManager>.Instance;
    }
    public void AddValueToDic()
    {

    }

    public void LoadAllImage(Transform content, Transform imageItem)
    {
      
        for (int i=0;i < content.childCount;i++)
        {
            // This is true at i = 0, 24, 48 and so on, which is the first child of each page.
            if (i % pageCount == 0)
            {
            }
        }

        // Integer division: 50 entries / 24 gives 2 pages, and 10 entries gives 0.
        page = allExportSubjects.Count / pageCount;
        // Clamps the page total so it is never below 1; the 10-entry case becomes 1.
        page = page == 0 ? 1 : page;
        Debug.Log(allExportSubjects.Count + "    "+ page);
    }
   
    /// <summary>
    /// 展示当前页面
    /// </summary>
    /// <param name="nowbtn"></param>
    /// <param name="itemContent"></param>
    public void ShowNowPageItem(Button nowbtn,Transform itemContent)
    {
        if (nowbtn.name == "LastBtn")
        {
            nowpage--;
            // With fewer than a page of children, the method returns before anything moves.
            if (itemContent.transform.childCount < pageCount)
            {
                Debug.Log("不够"+ itemContent.transform.childCount);
                return;
            }
            var allMove = itemContent.localPosition;
            Debug.Log("上一页" + allMove);
            // Subtracting the parent viewport height scrolls back one screenful. For example, y =
            // 300 with a 500-high viewport gives -200, which the clamp below raises to 0, the top.
            allMove.y -= itemContent.parent.GetComponent<RectTransform>().rect.height;
            if (allMove.y <= 0)
            {
                allMove.y = 0F;
            }
            // Animates to the target over 0.15 seconds instead of jumping there.
            itemContent.DOLocalMove(allMove, 0.15f);
        }
        if (nowbtn.name == "NextBtn")
        {
            nowpage++;
           
                var allMove = itemContent.localPosition;
            if (itemContent.transform.childCount < pageCount)
            {
                Debug.Log("不够" + itemContent.transform.childCount);
                return;
            }
            // Adds one viewport height to scroll forward by one screenful.
            allMove.y += itemContent.parent.GetComponent<RectTransform>().rect.height;
            Debug.Log("下一页"+itemContent.parent.GetComponent<RectTransform>().rect.height);
            // The largest valid y is the content height minus the viewport height, which shows the
            // bottom edge. For example, content 1200 and viewport 500 cap y at 700, so a move from
            // 500 to 1000 ends at 700.
            if (allMove.y >= itemContent.GetComponent<RectTransform>().rect.height- itemContent.parent.GetComponent<RectTransform>().rect.height)
            {
                allMove.y = itemContent.GetComponent<RectTransform>().rect.height - itemContent.parent.GetComponent<RectTransform>().rect.height;
            }
            itemContent.DOLocalMove(allMove, 0.15f);
        }
    }
    /// <summary>
    /// 全选
    /// </summary>
    /// <param name="content"></param>
    public void AllSelectItem(Transform content)
    {

    }
    /// <summary>
    /// 获取昵称和手机号
    /// </summary>
    public void GetNickAndTel(Image peoImage,Text nicktext, Text telText )
    {
        // Loads the avatar into peoImage from the user's Img field through the shared image
        // loader.
        controller.imageLoader.LoadImage(Constant.USER_BEAN.userData.Img, peoImage);
        nicktext.text = Constant.USER_BEAN.userData.NickName;
        telText.text =  Constant.USER_BEAN.userData.Phone;
    }
    /// <summary>
    /// 跳入剪辑
    /// </summary>
    public void GoToEditNew()
    {
    }
    /// <summary>
    /// 购买懒人会员弹窗
    /// </summary>
    public void GoToVipWindows()
    {
    }

    /// <summary>
    /// 获取状态
    /// </summary>
    /// <param name="errorNews"></param>
    public void GetNowState(Text errorNews)
    {
        
    }
    /// <summary>
    /// 获取商品相关信息
    /// </summary>
    /// <param name="showEventContent"></param>
    /// <param name="onePriceText"></param>
    /// <param name="originalPriceText"></param>
    public void GetNowActivityNews(Text showEventContent,Text onePriceText,Text originalPriceText)
    {
        // onePriceText is written only inside the callback, when GoodsList hands it a price. The
        // other two text parameters are not written here.
        controller.pointsMirror.GoodsList(price => {
            onePriceText.text = price.ToString() ;
        });
        
    }

    /// <summary>
    /// 获取已加工和当前加工的数量
    /// </summary>
    public void GetOrderAndExportNum(Text orderNum, Text importNum)
    {
        
    }
    /// <summary>
    /// 获取总数
    /// </summary>
    /// <param name="allitemNum"></param>
    public void GetAllCount(Text allitemNum)
    {
        // Counts only the direct children of storyGridPanel.
        allitemNum.text = controller.view.storyGridPanel.childCount.ToString();
    }
    
}
