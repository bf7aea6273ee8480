/*
 * Wires the filter-type screen: sixteen type buttons and four close buttons forward their clicks
 * to the shared filterTypeCommon handler on the ControllerManager singleton, so this class holds
 * no selection logic of its own. Awake caches the controller and finds the close button under each
 * of the four type panels, and InitListener then registers handlers that use those cached buttons.
 * The two lists, filterTypePanel and btnTypeList, are handed over by reference on every click, so
 * whatever fills them elsewhere decides which panels and buttons the handler acts on.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using MVCS;
using UnityEngine.UI;
public class FilterTypePanel : UIPanel
{
    /// <summary>
    /// Passed whole to ClickTypePanelClose by every close button; nothing here adds to it, so it
    /// must already be filled before a close click.
    /// </summary>
    [HideInInspector]
    public List<GameObject> filterTypePanel = new List<GameObject>();

    /// <summary>
    /// 四个玩法类型面板
    /// </summary>
    [HideInInspector]
    public GameObject mComicTypePanel, mAncientTypePanel, mWaterColorTypePanel, mWhiteBlackTypePanel;

    /// <summary>
    /// 四个玩法面板的关闭
    /// </summary>
    private Button mComicPanelClose, mAncientPanelClose, mWaterColorPanelClose, mWhiteBlackPanelClose;

    /// <summary>
    /// Passed to FilterTypeBtnClick together with the clicked button by all sixteen type-button
    /// handlers; this class never changes it.
    /// </summary>
    [HideInInspector]
    public List<Button> btnTypeList = new List<Button>();

    [HideInInspector]
    public Button mComicBtn, mComic_OneBtn, mComic_TwoBtn, mComic_ThreeBtn,
    mAncientBtn, mAncient_OneBtn, mAncient_TwoBtn, mAncient_ThreeBtn,
    mWaterColorBtn, mWaterColor_OneBtn, mWaterColor_TwoBtn, mWaterColor_ThreeBtn,
    mWhiteBlackBtn, mWhiteBlackBtn_OneBtn, mWhiteBlackBtn_TwoBtn, mWhiteBlackBtn_ThreeBtn;

    ControllerManager controller;

    private void Awake()
    {
        controller = Singleton<ControllerManager>.Instance;
         // Each panel field must be set before Awake runs, and each panel needs a direct child
         // named exactly "Close" carrying a Button; if the child is missing, Find returns null and
         // this line throws.
         mComicPanelClose = mComicTypePanel.transform.Find("Close").GetComponent<Button>();
        mAncientPanelClose = mAncientTypePanel.transform.Find("Close").GetComponent<Button>();
         mWaterColorPanelClose = mWaterColorTypePanel.transform.Find("Close").GetComponent<Button>();
        mWhiteBlackPanelClose = mWhiteBlackTypePanel.transform.Find("Close").GetComponent<Button>();
    }

    protected override void InitViews()
    {
      
    }

    protected override void InitListener()
    {
        // The lambdas read the button fields and controller when clicked, not when registered, and
        // each passes its own button so the common handler can tell which of the sixteen was
        // pressed.
        mComicBtn.onClick.AddListener(() =>
        {       
            controller.filterTypeCommon.FilterTypeBtnClick(mComicBtn,btnTypeList);
        });

        mComic_OneBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mComic_OneBtn, btnTypeList);          
        });
        mComic_TwoBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mComic_TwoBtn,btnTypeList);
        });
        mComic_ThreeBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mComic_ThreeBtn,btnTypeList);
        });

        mAncientBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mAncientBtn,btnTypeList);
        });

        mAncient_OneBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mAncient_OneBtn, btnTypeList);
        });
        mAncient_TwoBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mAncient_TwoBtn, btnTypeList);
        });
        mAncient_ThreeBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mAncient_ThreeBtn, btnTypeList);
        });

        mWaterColorBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWaterColorBtn,btnTypeList);
        });
        mWaterColor_OneBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWaterColor_OneBtn, btnTypeList);
        });
        mWaterColor_TwoBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWaterColor_TwoBtn, btnTypeList);
        });
        mWaterColor_ThreeBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWaterColor_ThreeBtn, btnTypeList);
        });
        mWhiteBlackBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWhiteBlackBtn, btnTypeList);
        });
        mWhiteBlackBtn_OneBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWhiteBlackBtn_OneBtn, btnTypeList);
        });
        mWhiteBlackBtn_TwoBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWhiteBlackBtn_TwoBtn, btnTypeList);
        });
        mWhiteBlackBtn_ThreeBtn.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.FilterTypeBtnClick(mWhiteBlackBtn_ThreeBtn, btnTypeList);
        });

        //四个面板的退出
        mComicPanelClose.onClick.AddListener(() => 
        {
            // All four close buttons make this identical call with the whole panel list, so the
            // handler gets no sign of which panel's close was pressed.
            controller.filterTypeCommon.ClickTypePanelClose(filterTypePanel);
        });

        mAncientPanelClose.onClick.AddListener(() => 
        {
            controller.filterTypeCommon.ClickTypePanelClose(filterTypePanel);
        });


        mWaterColorPanelClose.onClick.AddListener(() => 
        {
            controller.filterTypeCommon.ClickTypePanelClose(filterTypePanel);
        });

        mWhiteBlackPanelClose.onClick.AddListener(() =>
        {
            controller.filterTypeCommon.ClickTypePanelClose(filterTypePanel);
        });

    }

    private void Update()
    {

    }
}
