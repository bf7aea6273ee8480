/*
 * Filter menu controller: the Original, BlackWhite and Color buttons choose the filter and set
 * PublicAttribute.isOriginal, while the single, all and preview buttons set singleOrAlldraw and
 * isStartDraw and start work in filterCommon. Setting targetName starts the SDK filter, whose
 * callback stores progress. Update polls that shared state every frame: it drives the mask's bar
 * and, once progress is exactly 1 for a non-original filter with a draw pending, runs the
 * finishing step for the current mode. It then clears progress and isStartDraw so that step runs
 * only once.
 */
using System;
using UnityEngine;
using MVCS;
using UnityEngine.UI;
using System.Collections.Generic;
using LitJson;
using System.IO;
using SynlitecImageFilter;

/// <summary>
/// 滤镜菜单的控制脚本
/// </summary>
public class FilterPanel : UIPanel
{
    private string mTargetName;

    /// <summary>
    /// The shot picture to filter: setting it hands the picture to the SDK, which writes the filtered
    /// file (a preview's to the editor folder) and reports its progress to CallBack.
    /// </summary>
    public string targetName
    {
        get { return mTargetName; }
        set
        {
            mTargetName = value;
            // The preview mode (None) writes into mStoryEditorFile and both draw modes into
            // saveName; imageType is cast to the SDK enum by numeric value, and the callback's
            // second argument is discarded.
            com.Synlitec.ImageFilter.ApplyFilter(new com.Synlitec.FilterParameter { fileName = value, saveFolder = singleOrAlldraw == EnumController.SingleOrAllDraw.None ? mStoryEditorFile : saveName, type = (com.Synlitec.ImageFilterType)imageType, callback = (p, e) => CallBack(p) });
        }
    }

    [HideInInspector]
    public string saveName;

    [HideInInspector]
    public Text proText;
    private Image proImage;

    [HideInInspector]
    public ImageFilterType2 imageType;

    [HideInInspector]
    public EnumController.SingleOrAllDraw singleOrAlldraw;

    private float progress = 0;

    private Button oriBtn;
    private Button blackWhietBtn;
    private Button colorBtn;
    private Button SingleDrawBtn;
    private Button AllDrawBtn;

    [HideInInspector]
    public List<Button> filterBtns = new List<Button>();
    private bool isStartDraw = false;

    private int slider = 5;

    [HideInInspector]
    public int AllCount=0;

    [HideInInspector]
    public Slider filterSlider;
    private Text filterSlidertText;

    // 分镜编辑器保存过渡图
    [HideInInspector]
    public string mStoryEditorFile;

    private Button preViewBtn;

    private MVCS.ControllerManager controller;

    public void CallBack(float prog)
    {
        progress = prog;
    }

    void Awake()
    {
        controller = ControllerManager.Instance;
    }

    protected override void InitViews()
    {
        isStartDraw = false;
        // Single and all draws save to the capture folder; previews save to the capture-all folder
        // that the preview branch of DrawUpdate reads back.
        saveName = Constant.CATCHPATH_CAPTURE;

        mStoryEditorFile = Constant.CATCHPATH_CAPTUREALL;

        PublicAttribute.isOriginal = true;

        proText = controller.view.transform.Find("mainCanvas/Windows/filterMask/LoadText").GetComponent<Text>();
        proImage = controller.view.transform.Find("mainCanvas/Windows/filterMask/LoadSlider").GetComponent<Image>();

        Transform filterTransform = controller.view.storyBoardPanel.transform.Find("OtherPanel/FilterPanel/FiltetType/FilterContent");

        oriBtn = filterTransform.Find("Original").GetComponent<Button>();
        filterBtns.Add(oriBtn);
        blackWhietBtn = filterTransform.Find("BlackWhite").GetComponent<Button>();
        filterBtns.Add(blackWhietBtn);
        colorBtn = filterTransform.Find("Color").GetComponent<Button>();
        filterBtns.Add(colorBtn);

        SingleDrawBtn = transform.Find("BtnPanel/SingleDrawBtn").GetComponent<Button>();
        AllDrawBtn = transform.Find("BtnPanel/AllDrawBtn").GetComponent<Button>();
        filterSlider = transform.Find("FilterPanel/FilterSlider").GetComponent<Slider>();
        filterSlidertText = transform.Find("FilterPanel/FilterStrengthText").GetComponent<Text>();

        // Original starts outlined, matching isOriginal being set to true above.
        controller.filterCommon.ClickBtnOutLine(oriBtn);

        preViewBtn = transform.Find("FilterPanel/PreviewBtn").GetComponent<Button>();

        //首先创建文件夹，并清空
        if(!FileUtils.IsFolderExist(Constant.CATCHPATH_CAPTUREALL))
        {
            FileUtils.CreateFolder(Constant.CATCHPATH_CAPTUREALL);
        }
        FileUtils.DeleteFolder(Constant.CATCHPATH_CAPTUREALL);
    }

    protected override void InitListener()
    {
        // Changing the filter clears isStartDraw, so a pending finishing step in DrawUpdate is
        // dropped.
        oriBtn.onClick.AddListener(() => 
        {
            PublicAttribute.isOriginal = true;
            controller.filterCommon.ClickBtnOutLine(oriBtn);        
            isStartDraw = false;
        });

        blackWhietBtn.onClick.AddListener(() => 
        {
            PublicAttribute.isOriginal = false;
            controller.filterCommon.ClickBtnOutLine(blackWhietBtn);         
            isStartDraw = false;
        });

        colorBtn.onClick.AddListener(() => 
        {
            PublicAttribute.isOriginal = false;
            controller.filterCommon.ClickBtnOutLine(colorBtn);         
            isStartDraw = false;
        });

		SingleDrawBtn.onClick.AddListener (() => {
            Debug.Log("单独渲染");
            singleOrAlldraw = EnumController.SingleOrAllDraw.Single;
			controller.filterCommon.SingleDraw();
			isStartDraw =true;
		});

		AllDrawBtn.onClick.AddListener (() => {
            Debug.Log("全部渲染");
            // AllCount is reset so the all-draw bar restarts from zero.
            AllCount = 0;
            singleOrAlldraw = EnumController.SingleOrAllDraw.All;
			controller.filterCommon.AllDraw();
			isStartDraw =true;
		});

        preViewBtn.onClick.AddListener(()=>
        {
            singleOrAlldraw = EnumController.SingleOrAllDraw.None;
            isStartDraw = true;
            controller.filterCommon.PreViewSprite();
        });
    }
        
    void Update()
    {
        DrawUpdate();       
    }

    private void DrawUpdate()
    {
        filterSlidertText.text = filterSlider.value.ToString();

        if (controller.view.filterMask.activeSelf)
        {
            if (singleOrAlldraw == EnumController.SingleOrAllDraw.Single)
            {
                // In single mode the bar follows the SDK's progress directly; in the other modes
                // it shows AllCount over the number of shots in storyGridPanel, so 3 of 12 gives a
                // scale of 0.25.
                proImage.rectTransform.localScale = new Vector3(progress, 1, 1);
            }
            else
            {
                proImage.rectTransform.localScale = new Vector3((float)AllCount / controller.view.storyGridPanel.childCount, 1, 1);
            }
        }
        // Completion is recognised only when progress equals exactly 1, and never while Original
        // is selected.
        if (progress == 1 && singleOrAlldraw == EnumController.SingleOrAllDraw.All && isStartDraw == true&&PublicAttribute.isOriginal==false)
        {
            StartCoroutine(controller.filterCommon.AllTransCDraw());
                progress =0;
            isStartDraw = !isStartDraw;
        }
        if (progress == 1 && singleOrAlldraw == EnumController.SingleOrAllDraw.Single && isStartDraw == true&&PublicAttribute.isOriginal==false)
        {
            controller.filterCommon.SingleWTrans();
            progress = 0;
            isStartDraw = !isStartDraw;
        }
        if (progress == 1 && isStartDraw == true && singleOrAlldraw == EnumController.SingleOrAllDraw.None && PublicAttribute.isOriginal == false)
        {
            try
            {
                // Both flags are cleared first, so a missing file or a parse error below still
                // ends this preview without a retry.
                isStartDraw = false;
                progress = 0;

                Transform shotItem;
                if (PublicAttribute.storyBoardType == EnumController.StoryBoardType.optimize)
                {
                    // mStoryEdior's name holds the shot's child index; the child found in the grid
                    // for the optimize layout, or in the shoot content otherwise, is named with
                    // the shot ID.
                    shotItem = controller.view.storyGridPanel.GetChild(int.Parse(controller.view.mStoryEdior.name));
                }
                else {
                    shotItem = controller.view.mStoryShootContent.GetChild(int.Parse(controller.view.mStoryEdior.name));
                }

                long shootID = long.Parse(shotItem.name);
                DB_SigPictrureBean temp = controller.mode.SelectSigPictureFromID(shootID);
                // Only the text before the first dot is kept: a stored path a.b.png becomes
                // a_Filtered.jpg, which is looked up in CATCHPATH_CAPTUREALL.
                string[] pathParts = temp.shot_path_3d.Split('.');
                string filteredName = pathParts[0] + "_Filtered.jpg";

                // If the filtered file is absent nothing is loaded; otherwise it is read at 248 by
                // 140 and set as the sprite of the editor image.
                if (!File.Exists(Constant.CATCHPATH_CAPTUREALL + filteredName))
                {
                    return;
                }

                //转换sprite数据
                controller.view.mStoryEdior.GetComponent<Image>().sprite =
                    ToolUtils.CreateSprite(FileUtils.LoadStoryEdiotrQuickFileImageByIO(filteredName, 248, 140));
            }
            catch (Exception e)
            {
                // Exceptions from parsing the names or looking up the shot are logged, and the
                // editor image is left unchanged.
                Debug.Log("预览e" + e);
            }
        }
    }
}
