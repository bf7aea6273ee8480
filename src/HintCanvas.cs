/*
 * Builds and drives the app's shared pop-up layer: it looks up dozens of child widgets by
 * hierarchy path, wires their buttons, and offers show/hide calls for toasts, modal dialogs,
 * spinners, a progress bar, filter prompts and a save-to-collection form. Awake (through
 * InitAwake) must resolve every reference before Start (through Init) attaches the fixed
 * listeners, and before other scripts call the public methods. Most modal methods go through
 * ShadeOnOff on the "hintPanel" object, which is both the dimming shade and the parent of several
 * dialogs. Callback-style dialogs clear and re-add their button listeners on every call, so only
 * the latest caller's actions run. Three spinner images turn every physics step in FixedUpdate.
 */
using System;
using System.IO;
using System.Collections;
using LitJson;
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// One component owns every widget on this canvas; other controllers open and close dialogs through
/// its public methods instead of holding references to individual UI elements.
/// </summary>
public class HintCanvas : MonoBehaviour
{
	//收藏模块
	private InputField inputFiledCollect;
	private Button btnCollectYes;
	private Button btnCollectCancel;
	private GameObject collectPanel;
	/// <summary>
	/// Root of the bottom toast; ToastPanel, ToastPanelAction and the toast's own close button all
	/// show or hide this same object, so the most recent text replaces earlier text.
	/// </summary>
	private Transform hintToast;
	private Text textMessage;

    /// <summary>
    /// The "hintPanel" object, which holds hintWindo, rootWindo, setFileName, restartWindo,
    /// exitWindo and restartProcessPanel; deactivating it hides all of those children at once,
    /// whatever their own active flags are.
    /// </summary>
    private Transform uiShade;
    private Transform hintWindo;
    private Text textHint;
    /// <summary>
    /// The listeners on btnOn, btnOff and btnShut are replaced on each callback HintWindo call, so
    /// they always run the callbacks from the most recent caller.
    /// </summary>
    private Button btnOn;
    private Button btnOff;
    private Button btnShut;

    private Transform masterWindo;// 注意事项窗口
    private Button btnGot;
    private Toggle toggleGot;

    /// <summary>
    /// Looked up under a sibling canvas through transform.parent, so it sits outside both this
    /// canvas and uiShade, even though ExceptionWindo still toggles the shade.
    /// </summary>
    private Transform exceptionWindo;
    private Button btnTexception;
    private Text textTexception;

    private Text ErrorText;
    private Image ErrorWindo;

    private ControllerManager controller;

    private Transform rootWindo;
    /// <summary>
    /// Public and hidden in Init; it shows only if other code activates it.
    /// </summary>
    public Button btnRootClose;
    private Button btnRootFile;
    private Button btnRootOn;
    private InputField inputRootField;
    private Button btnTacitly;

    /// <summary>
    /// Spinner panel with a percentage label; LoadingSchedule shows it with a running count, while
    /// LoadingBrush only toggles it.
    /// </summary>
    private GameObject loadLinePanel;
    private Transform loadLineImage;
    public Text loadLineText;

    private Transform setFileName;
    private InputField fileNameInputField;
    private Button btnFileNameOk;
    private Button btnFileNameOff;
    /// <summary>
    /// Progress bar whose label, handle image and percentage text are exposed through the
    /// TextNumber, ImagHandle and TextPercentage properties so download code can update them.
    /// </summary>
    private Transform downloadPanel;
	 private Text textNumber;
    private Image imagHandle;
    private Text textPercentage;
    private Transform loadImage;
    /// <summary>
    /// Plain spinner; almost every dialog-opening method hides it first, so a modal never appears
    /// on top of a running spinner.
    /// </summary>
    private Transform loadPanel;
    private Transform imagLoad;

    private GameObject noticePanel;
    private GameObject noticePanelTwo;

    //重启窗体
    private Transform restartWindo;
    private Text textRestart;
    private Button btnRestart;
    private Button btnExit;
    //退出窗体
    private Transform exitWindo;
    private Text textExit;
    private Button btn_Exit;

    //客服
    private GameObject service;

    //额度不足
    private GameObject filterChargeTipPanel;
    private Button btnFilterChargeTipYes;
    private Button btnFilterChargeTipNo;
    private Button btnFilterChargeTipClose;

    //滤镜提示
    private GameObject filterTipPanel;
    private Button btnFilterTipYes;
    private Button btnFilterTipClose;
    private Text txtFilterTip;

    //全部滤镜提示
    private GameObject filterAllConfirmPanel;
    private Button btnFilterAllConfirmYes;
    private Button btnFilterAllConfirmNo;
    private Button btnFilterAllConfirmClose;
    private Text txtFilterAllConfirm;

    /// <summary>
    /// Close button on the toast; it hides the toast at once, before any pending delayed hide.
    /// </summary>
    private Button toastBtnClose;

    //重启进程面板
    private GameObject restartProcessPanel;
    private Button btnRestartYes;
    private Button btnRestartNo;

    private NewsDetailPanel _newsDetailPanel;

    /// <summary>
    /// The setter only rebinds the field and leaves the scene object found in InitAwake unchanged.
    /// </summary>
    public Text TextNumber
    {
        get
        {
            return textNumber;
        }

        set
        {
            textNumber = value;
        }
    }
    public Image ImagHandle
    {
        get
        {
            return imagHandle;
        }

        set
        {
            imagHandle = value;
        }
    }
    public Text TextPercentage
    {
        get
        {
            return textPercentage;
        }

        set
        {
            textPercentage = value;
        }
    }
    /// <summary>
    /// Read-only access to the news detail component found in InitAwake.
    /// </summary>
    public NewsDetailPanel NewsDetailPanel
    {
        get
        {
            return _newsDetailPanel;
        }
    }
    
    /// <summary>
    /// References are resolved here, not in Start, so other scripts can call the public methods
    /// from their own Start without hitting null fields.
    /// </summary>
    void Awake ()
	{
		InitAwake ();
		controller = ControllerManager.Instance;
	}

	/// <summary>
	/// Init must run before the restart-process listeners are added; Yes quits the application and
	/// No hides only that panel together with the shade.
	/// </summary>
	void Start ()
	{
		Init ();
        btnRestartYes.onClick.AddListener(() =>
        {
            Application.Quit();
        });
        btnRestartNo.onClick.AddListener(() =>
        {
            SetRestartPanelVisible(false);
        });
    }

	/// <summary>
	/// 获取面板上的所有组件。
	/// </summary>
	private void InitAwake()
	{
		// Every path is relative to this object and must match the scene hierarchy exactly; a
		// renamed child makes Find return null, and the next chained call throws.
		hintToast = transform.Find ("ToastPanel");
		textMessage = hintToast.Find ("Text").GetComponent<Text> ();

        ErrorWindo = transform.Find("ErrorWindo").GetComponent<Image>(); ;
        ErrorText = ErrorWindo.transform.Find("ErrorText").GetComponent<Text>();

        uiShade = transform.Find ("hintPanel");
		hintWindo = uiShade.Find("newWindo");
		textHint = hintWindo.Find ("WarningText").GetComponent<Text> ();
		btnOn = hintWindo.Find ("btnConserve").GetComponent<Button> ();
		btnOff = hintWindo.Find ("btnCancel").GetComponent<Button> ();
		btnShut = hintWindo.Find ("btnShut").GetComponent<Button> ();

		// This window is found through the parent transform, so this canvas must sit next to a
		// sibling named "exceptionCanvas".
		exceptionWindo = transform.parent.Find ("exceptionCanvas/exceptionWindo");
		textTexception = exceptionWindo.Find ("Text").GetComponent<Text> ();
		btnTexception = exceptionWindo.Find ("exception").GetComponent<Button> ();

        #region 开发者模式输入窗口
        rootWindo = uiShade.Find("rootWindo");
        btnRootClose = rootWindo.Find("btnClose").GetComponent<Button>();
        btnRootFile = rootWindo.Find("btnFile").GetComponent<Button>();
        btnRootOn = rootWindo.Find("btnOn").GetComponent<Button>();
        inputRootField = rootWindo.Find("InputField").GetComponent<InputField>();
        btnTacitly = rootWindo.Find("btnTacitly").GetComponent<Button>();
        #endregion

        #region 加载场景菊花图、加载画笔菊花图

        loadLinePanel = transform.Find("LoadLinePanel").gameObject;
        loadLineImage = loadLinePanel.transform.Find("Image");
        loadLineText = loadLinePanel.transform.Find("Text").GetComponent<Text>();
        #endregion

        #region 文件名输入窗口
        setFileName = uiShade.Find("setFileName");
        fileNameInputField = setFileName.Find("InputField").GetComponent<InputField>();
        btnFileNameOk = setFileName.Find("ok").GetComponent<Button>();
        btnFileNameOff = setFileName.Find("off").GetComponent<Button>();
        #endregion

        #region 加载模型检测进度条 LoadPanel
        // The download bar and the plain spinner are separate roots; loadImage and imagLoad are
        // the spinner images that FixedUpdate rotates.
        downloadPanel = transform.Find("downloadPanel");
		textNumber = downloadPanel.Find("Text").GetComponent<Text> ();
        imagHandle = downloadPanel.Find("Scrollbar/Sliding Area/Handle").GetComponent<Image>();
        textPercentage = downloadPanel.Find("Scrollbar/Text").GetComponent<Text>();
        loadImage = downloadPanel.Find("Image");
        loadPanel = transform.Find("LoadPanel");
        imagLoad = loadPanel.Find("Image");
        #endregion

       
       

        noticePanel = this.transform.Find("NoticePanel").gameObject;
        noticePanelTwo = this.transform.Find("NoticePanelTwo").gameObject;

        #region 重启窗口
        // The restart dialog reuses the child names of hintWindo (WarningText, btnConserve,
        // btnCancel) under its own root.
        restartWindo = uiShade.Find("restartWindo");
        textRestart = restartWindo.Find("WarningText").GetComponent<Text>();
        btnRestart = restartWindo.Find("btnConserve").GetComponent<Button>();
        btnExit = restartWindo.Find("btnCancel").GetComponent<Button>();
        #endregion

        #region 重启窗口
        restartWindo = uiShade.Find("restartWindo");
        textRestart = restartWindo.Find("WarningText").GetComponent<Text>();
        btnRestart = restartWindo.Find("btnConserve").GetComponent<Button>();
        btnExit = restartWindo.Find("btnCancel").GetComponent<Button>();
        #endregion

        #region 退出窗口
        // This dialog has a single button, which RestartWindo-style code rewires on each ExitWindo
        // call.
        exitWindo = uiShade.Find("ExitWindo");
        textExit = exitWindo.Find("WarningText").GetComponent<Text>();
        btn_Exit = exitWindo.Find("btnCancel").GetComponent<Button>();
        #endregion

        //客服
        service = transform.Find("service").gameObject;


        //收藏模块
        collectPanel = transform.Find("CollectPanel").gameObject;
		btnCollectCancel = collectPanel.transform.Find("Wrapper/BtnCancel").GetComponent<Button>();
		btnCollectYes = collectPanel.transform.Find("Wrapper/BtnYes").GetComponent<Button>();
        inputFiledCollect = collectPanel.transform.Find("Wrapper/TitleImage/InputField").GetComponent<InputField>();

        // Found under uiShade, so SetRestartPanelVisible(false) can hide it by hiding the shade as
        // well.
        restartProcessPanel = uiShade.transform.Find("RestartProcessPanel").gameObject;
        btnRestartYes = restartProcessPanel.transform.Find("btnConserve").GetComponent<Button>();
        btnRestartNo = restartProcessPanel.transform.Find("btnCancel").GetComponent<Button>();


        //滤镜模块
        _newsDetailPanel = transform.Find("NewsDetailPanel").GetComponent<NewsDetailPanel>();

        filterChargeTipPanel = transform.Find("filterChargeTipPanel").gameObject;
        btnFilterChargeTipYes = filterChargeTipPanel.transform.Find("filterChargeTip/BtnYes").GetComponent<Button>();
        btnFilterChargeTipNo = filterChargeTipPanel.transform.Find("filterChargeTip/BtnNo").GetComponent<Button>();
        btnFilterChargeTipClose = filterChargeTipPanel.transform.Find("filterChargeTip/BtnClose").GetComponent<Button>();

        filterTipPanel = transform.Find("filterTipPanel").gameObject;
        btnFilterTipYes = filterTipPanel.transform.Find("filterTip/BtnYes").GetComponent<Button>();
        btnFilterTipClose = filterTipPanel.transform.Find("filterTip/BtnClose").GetComponent<Button>();
        txtFilterTip = filterTipPanel.transform.Find("filterTip/Text").GetComponent<Text>();

        filterAllConfirmPanel = transform.Find("filterAllConfirmPanel").gameObject;
        btnFilterAllConfirmYes = filterAllConfirmPanel.transform.Find("filterAllConfirm/BtnYes").GetComponent<Button>();
        btnFilterAllConfirmNo = filterAllConfirmPanel.transform.Find("filterAllConfirm/BtnNo").GetComponent<Button>();
        btnFilterAllConfirmClose = filterAllConfirmPanel.transform.Find("filterAllConfirm/BtnClose").GetComponent<Button>();
        txtFilterAllConfirm = filterAllConfirmPanel.transform.Find("filterAllConfirm/Text").GetComponent<Text>();
        // Resolved last, but it depends on hintToast from the first lookup above.
        toastBtnClose = hintToast.Find("BtnClose").GetComponent<Button>();
    }



	/// <summary>
	/// 初始化面板上的所有组件。
	/// </summary>
	private void Init ()
	{
        // The developer window's close button starts hidden.
        btnRootClose.gameObject.SetActive (false);

		#region 打开客服页面
		// The quit button inside the customer-service page hides that page through
		// OnSetService(false).
		service.transform.Find ("quit").GetComponent<Button> ().onClick.AddListener (delegate() {
			OnSetService (false);
		});
		#endregion
        //底部toast消息框关闭按钮
        toastBtnClose.onClick.AddListener(() =>
        {
            hintToast.gameObject.SetActive(false);//消息提示面板隐藏
        });
        #region 异常处理点击事件
        // The exception handler runs before the window hides, and the application then quits, so
        // nothing after this listener is reached.
        btnTexception.onClick.AddListener (() =>
		{
			//异常处理
			controller.exceptionHandling.OnExceptionHanding ();
			exceptionWindo.gameObject.SetActive(false);
            Application.Quit();
        });
		#endregion

		#region 开发者界面

		btnRootClose.onClick.AddListener(() =>
		{
			RootWindo(false);
		});
		// A new ProjectPath is created for each click; the save button passes whatever text is in
		// the input field at the moment of the click.
		btnRootFile.onClick.AddListener(() => new ProjectPath().OpenDirectory());
		btnRootOn.onClick.AddListener(() => new ProjectPath().OnPreservePath(inputRootField.text));
		#endregion
        #region 收藏按钮的点击事件
        // Save-to-collection flow: trim the name, require a selected item, serialize it, take a
        // screenshot, then upload name, data and image together. An empty name shows a toast and
        // keeps the panel open with its text. A missing selection returns without feedback, and
        // the panel also stays open.
        btnCollectYes.onClick.AddListener(() =>
        {

            Debug.LogError("Collect Yes Button On Clicked...");

            string objName = inputFiledCollect.text;
            objName = objName.Trim();
            Debug.LogError("收藏0");
            if (string.IsNullOrEmpty(objName))
            {
                Debug.Log("Input name is null or empty...");
                ToastPanel("请输入角色名称", 1f);
                return;
            }
            Debug.Log("Input name is : " + objName);

            GameObject objGo = controller.allItemControl.SelectItemGo;

            if (objGo == null)
            {
                Debug.LogError("Select Object is null...");
                return;
            }

            Transform SelectedTran = controller.allItemControl.SelectItemGo.transform;
            // The model data is built now, at click time, so the stored data reflects the item as
            // it was when the user confirmed, even though the capture and upload finish later.
            string dataAll = new SaveCharacterData().BuildModelData(SelectedTran);
           

            //使用截屏插件截取屏幕图片
            MonoSingleton<CaptureCameraMgr>.Instance.capture(controller.allItemControl.SelectItemGo, objName, (buffer) =>
            {

                Debug.LogError("收藏截图");
                ControllerManager.Instance.stores.UserDataStoreAdd(0, objName, dataAll, buffer, (result) =>
                {
                    JsonData jsonData = JsonMapper.ToObject(result);//初始化
                    // The server reply is JSON. A status of 1 means success; any other value shows
                    // the reply's "info" text as a toast. A non-numeric status makes int.Parse
                    // throw inside the callback.
                    int status = int.Parse(jsonData["status"].ToString());
                    if (status != 1)
                    {
                        string error = jsonData["info"].ToString();
                        ToastPanel(error, 1f);
                    }
                    else
                    {
                            
                            int userDataStoreId = int.Parse(jsonData["result"].ToString());
                            ToastPanel("收藏成功", 1f);
                            // On success, the right-hand panel reloads its list so the new entry
                            // appears.
                            controller.view.rightPanelCanvas.LoadUserDataStoreList();//收藏成功刷新收藏列表

                    }
                });
            });



            // The input is cleared and the panel closed right after the capture starts, without
            // waiting for the upload, so a failure is reported only by a toast.
            inputFiledCollect.text = string.Empty;
            collectPanel.gameObject.SetActive(false);
        });
        #endregion

        #region 取消按钮的点击事件
        btnCollectCancel.onClick.AddListener(() =>
        {
            Debug.Log("Collect Cancel Button on Clicked...");
            collectPanel.gameObject.SetActive(false);
        });
        #endregion

        #region 额度不足
        btnFilterChargeTipYes.onClick.AddListener(() =>
        {
            // Confirming the low-balance prompt hides it, resets the operating mode, and opens the
            // user info panel.
            SetFilterChargeTipPanelActive(false);
            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
            ControllerManager.Instance.tool.ShowUserInfoPanel();
        });
        btnFilterChargeTipNo.onClick.AddListener(() =>
        {
            SetFilterChargeTipPanelActive(false);
        });
        btnFilterChargeTipClose.onClick.AddListener(() =>
        {
            SetFilterChargeTipPanelActive(false);
		});

        #endregion

        #region 滤镜提示
        btnFilterTipYes.onClick.AddListener(() =>
        {
            SetFixTipPanelActive(false);
        });
        btnFilterTipClose.onClick.AddListener(() =>
        {
            SetFixTipPanelActive(false);
        });
        #endregion

        #region 全部滤镜提示
        btnFilterAllConfirmYes.onClick.AddListener(() =>
        {
            SetFilterAllConfirmPanelActive(false);
            // The panel is hidden before the batch render starts, so the confirmation no longer
            // shows while drawing runs.
            controller.view.newFilterPanel.StartAllDraw();
        });
        btnFilterAllConfirmNo.onClick.AddListener(() =>
        {
            SetFilterAllConfirmPanelActive(false);
        });
        btnFilterAllConfirmClose.onClick.AddListener(() =>
        {
            SetFilterAllConfirmPanelActive(false);
        });
        #endregion
    }

    /// <summary>
    /// 消息滚动提示面板
    /// </summary>
    /// <param name="hint">调用时，应传入的提示文本。</param>
    /// <param name="time">传入的显示时间，时间过后面板自动收起。</param>
    public void ToastPanel (string hint,float time=2f)
	{
		// The text is set before the toast is activated. A time of 0 or less leaves the toast up
		// until its close button or another hide; for example, time 1 schedules the hide one
		// second later through ToolsCommon.DelayedTime.
		Debug.LogError("ToastPanel");
		this.textMessage.text = hint;
		hintToast.gameObject.SetActive (true);
		if (time > 0f) 
		{
            ToolsCommon.DelayedTime (time, () => 
			{
				hintToast.gameObject.SetActive (false);
			});
		}
	}

    /// <summary>
    /// Unlike ToastPanel, this always schedules the hide, even for a time of 0 or less, and runs
    /// the optional action only after the toast has been hidden.
    /// </summary>
    public void ToastPanelAction (string hint, float time = 2f,Action action = null)
    {
        this.textMessage.text = hint;
        hintToast.gameObject.SetActive(true);
        ToolsCommon.DelayedTime(time, () =>
        {
            hintToast.gameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
        });
    }
    /// <summary>
    /// 客服按钮
    /// </summary>
    public void OnSetService(bool isSet = true)
    {
        // Passing false hides the page; it is also wired to the page's own quit button in Init.
        service.SetActive(isSet);
    }

    /// <summary>
    /// 保存提示窗口。
    /// </summary>
    /// <param name="isShut">If set to <c>true</c> is shut.</param>
    /// <param name="on">点击确认按钮，要执行的委托。</param>
    /// <param name="off">点击取消按钮，要执行的委托。</param>
	/// <param name="Shut">点击右上角X，不保存关闭直接退出。</param>
    public void HintWindo(bool isShut, Action on, Action off, Action Shut,string hint = "是否保存场景？")
    {
        // The spinner is hidden and the close (X) button is forced off while
        // exceptionHandling.isException is set. Otherwise isShut decides whether the X shows. Each
        // button closes the dialog and the shade before running its callback, so a callback can
        // open another dialog without it being hidden afterwards.
        SetLoadPanel(false);

		//异常处理可以保存全部或取消
		if (controller.exceptionHandling.isException) 
		{
			btnShut.gameObject.SetActive (false);
		} else 
		{
			btnShut.gameObject.SetActive (isShut);
		}
        HintWindo(true, hint);

        btnOn.onClick.RemoveAllListeners();
        btnOn.onClick.AddListener(() =>
        {
            HintWindo(false, null);
            if (on != null)
            {
                on();
            }
        });
        btnOff.onClick.RemoveAllListeners();
        btnOff.onClick.AddListener(() =>
        {
            HintWindo(false, null);
            if (off != null)
            {
                off();
            }
        });
        btnShut.onClick.RemoveAllListeners();
        btnShut.onClick.AddListener(() =>
        {
            HintWindo(false, null);
            if (Shut != null)
            {
                Shut();
            }
        });
    }

    public void SetFilterChargeTipPanelActive(bool active)
    {
        filterChargeTipPanel.SetActive(active);
    }

    public void SetFixTipPanelActive(bool active)
    {
        filterTipPanel.SetActive(active);
    }

    public void SetFilterAllConfirmPanelActive(bool active)
    {
        filterAllConfirmPanel.SetActive(active);
    }

    public bool GetFilterAllConfirmPanelActive()
    {
        return filterAllConfirmPanel.activeSelf;
    }

    public void UpdateFilterTipText(int all,int real)
    {
        // For example, all=10 and real=3 writes a message reporting 10 images rendered and 3
        // render credits used. This and UpdateFixTipText share the same label, so the later call
        // wins.
        txtFilterTip.text = "本次滤镜渲染完毕,\n完成了" + all + "张图片的渲染，\n消耗滤镜渲染次数" + real + "次。";
    }

    public void UpdateFixTipText(string txt)
    {
        txtFilterTip.text = txt;
    }

    public void UpdateFilterAllConfirmText(int all)
    {
        // The count is put into a confirmation question shown on the all-filter panel before
        // StartAllDraw runs.
        txtFilterAllConfirm.text = "即将进行" + all + "张图片的滤镜渲染，\n确定要继续吗？";
    }

    /// <summary>
    /// 重启窗口
    /// </summary>
    /// <param name="restart">点击重新登录按钮，要执行的委托。</param>
    /// <param name="exit">点击取消按钮，要执行的委托。</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void RestartWindo(Action restart, Action exit, string hint = "您的账号在异地登录，是否重新登录？")
    {
      // Same pattern as the callback HintWindo: hide the spinner, show the dialog with the hint,
      // then replace both button listeners so each closes the dialog before running its callback.
      SetLoadPanel(false);
      RestartWindo(true, hint);

        btnRestart.onClick.RemoveAllListeners();
        btnRestart.onClick.AddListener(() =>
        {
            RestartWindo(false, null);
            if (restart != null)
            {
                restart();
            }
        });
        
        btnExit.onClick.RemoveAllListeners();
        btnExit.onClick.AddListener(() =>
        {
            RestartWindo(false, null);
            if (exit != null)
            {
                exit();
            }
        });
       

    }


    /// <summary>
    /// 退出窗口
    /// </summary>
    /// <param name="exit">点击按钮，要执行的委托。</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void ExitWindo(Action exit, string hint = "是否保存场景？")
    {
        // The dialog's one button closes the dialog and shade before calling exit; a null exit
        // just closes it.
        SetLoadPanel(false);
        ExitWindo(true, hint);

        btn_Exit.onClick.RemoveAllListeners();
        btn_Exit.onClick.AddListener(() =>
        {
            ExitWindo(false, null);
            if (exit != null)
            {
                exit();
            }
        });
    }


    /// <summary>
    /// 注意事项窗口开关
    /// </summary>
    /// <param name="isMaster">true打开窗口，false关闭窗口</param>
    public void MasterWindo(bool isMaster)
	{
		ShadeOnOff(isMaster);
		masterWindo.gameObject.SetActive(isMaster);
	}

    /// <summary>
    /// 保存提示窗口开关
    /// </summary>
    /// <param name="isShut">false关闭窗口，true打开窗口</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void HintWindo(bool isShut, string hint = "")
    {
        // The shade and the window always move together. Closing with a null hint clears the
        // label, and the Text component shows null as empty.
        SetLoadPanel(false);
        ShadeOnOff(isShut);
        textHint.text = hint;
        hintWindo.gameObject.SetActive(isShut);
    }


    /// <summary>
    /// 重启窗口
    /// </summary>
    /// <param name="isShut">false关闭窗口，true打开窗口</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void RestartWindo(bool isShut,string hint)
    {
        // Hides the spinner, then toggles the shade and the restart dialog together; the hint is
        // written even when closing.
        SetLoadPanel(false);
        ShadeOnOff(isShut);
        textRestart.text = hint;
        restartWindo.gameObject.SetActive(isShut);
    }
    /// <summary>
    /// 退出窗口
    /// </summary>
    /// <param name="isShut">false关闭窗口，true打开窗口</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void ExitWindo(bool isShut, string hint)
    {
        SetLoadPanel(false);
        ShadeOnOff(isShut);
        textExit.text = hint;
        exitWindo.gameObject.SetActive(isShut);
    }


    /// <summary>
    /// 异常提示窗口开关
    /// </summary>
    /// <param name="isShut">false关闭窗口，true打开窗口</param>
    /// <param name="hint">调用时传进来需要显示的文本</param>
    public void ExceptionWindo(bool isShut, string hint)
	{
		// Unlike the other dialog toggles, this one leaves the spinner panel as it is.
		ShadeOnOff(isShut);
		textTexception.text = hint;
		exceptionWindo.gameObject.SetActive(isShut);
	}

	/// <summary>
	/// 错误提示
	/// </summary>
	/// <param name="error">Error.</param>
	public void ErrorTextShow(string error,float time = 2f)
	{
		// Always auto-hides after time seconds (2 by default); a second call before then
		// overwrites the text, but the first call's delayed hide is still pending.
		ErrorText.text = error;
		ErrorWindo.gameObject.SetActive (true);
		ToolsCommon.DelayedTime (time, () => 
		{
			ErrorWindo.gameObject.SetActive (false);
		});
	}

    /// <summary>
    /// 开发者进入输入验证窗口
    /// </summary>
    /// <param name="isRoot"></param>
    public void RootWindo(bool isRoot)
    {
        // Shade and developer window toggle together; closing it also hides any other dialog under
        // uiShade.
        ShadeOnOff(isRoot);
        rootWindo.gameObject.SetActive(isRoot);
    }
    /// <summary>
    /// 开发者进入的输入
    /// </summary>
    /// <param name="root"></param>
    public void SetRootField(string root)
    {
        // Only fills in the input field; nothing is saved until the save button is clicked.
        inputRootField.text = root;
    }
    /// <summary>
    /// 透明遮罩的开关
    /// </summary> 
    /// <param name="isOn"></param>
    private void ShadeOnOff(bool isOn)
    {
        // Because the dialogs are children of this object, false also hides every dialog under it,
        // not just the dim backdrop.
        uiShade.gameObject.SetActive(isOn);
    }

    /// <summary>
    /// 刷新窗口菊花的加载状态
    /// </summary>
    /// <param name="isLoading"></param>
    public void LoadingSchedule(bool isLoading)
    {
        // The coroutine runs on ControllerManager, not on this object, so it keeps counting even
        // if this canvas is deactivated. Each call with true starts a new coroutine, and hiding
        // the panel does not stop one already running.
        SetLoadPanel(false);
        loadLinePanel.SetActive(isLoading);

        if (isLoading)
        {
            ControllerManager.Instance.StartCoroutine(LoadingScheduleText(loadLineText));
        }
    }

    /// <summary>
    /// 异步显示窗口菊花里面的数字加载状态
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public IEnumerator LoadingScheduleText(Text text)
    {
        // Each pass adds 0.01 to the float, increments the counter, writes "N%" and waits 0.01 s
        // plus an end of frame. The label climbs 1%, 2%, 3% and so on while the float stays below
        // 1, so the count takes about a hundred steps of at least a frame each.
        float ScheduleText = 0;
        int addmun = 0;
        while (ScheduleText < 1)
        {
            ScheduleText += 0.01f;
            if (ScheduleText == 1)
            {
                yield break;
            }
            else if (ScheduleText < 1)
            {
                addmun++;
                text.text = addmun.ToString() + "%";
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// 刷新菊花的显示状态
    /// </summary>
    /// <param name="load"></param>
    public void LoadingBrush(bool load)
    {
        // Toggles only the spinner, with no percentage count and no change to the plain spinner
        // panel.
        loadLinePanel.SetActive(load);
    }
    /// <summary>
    /// 设置保存的文件名字面板显示
    /// </summary>
    /// <param name="isFileName"></param>
    public void SetFileName(bool isFileName)
    {
        // Shade and file-name window toggle together.
        ShadeOnOff(isFileName);
        setFileName.gameObject.SetActive(isFileName);
    }
    /// <summary>
    /// 获得面板上输出的保存文件名字
    /// </summary>
    /// <returns></returns>
    public string GetFileName()
    {
        // Returns the raw field text, untrimmed; an empty field gives an empty string.
        return this.fileNameInputField.text;
    }
    /// <summary>
    /// 文件名字面板上 确定按钮
    /// </summary>
    /// <param name="action"></param>
    public void BtnFileNameOk(Action action)
    {
        // The OK listener does not close the panel, so the caller's action must call
        // SetFileName(false) itself; Cancel (BtnFileNameOff) closes it first.
        btnFileNameOk.onClick.RemoveAllListeners();
        btnFileNameOk.onClick.AddListener(() =>
        {
            if (action != null)
            {
                action();
            }
        });
    }

    public void BtnFileNameOff(Action action)
    {
        btnFileNameOff.onClick.RemoveAllListeners();
        btnFileNameOff.onClick.AddListener(() =>
        {
            SetFileName(false);
            if (action != null)
            {
                action();
            }
        });
    }

    public void SetDownloadPanel(bool isLoad)
    {
         // Shows or hides only the progress bar; no shade is involved.
         this.downloadPanel.gameObject.SetActive(isLoad);
    }
    /// <summary>
    /// 设置菊花
    /// </summary>
    /// <param name="isLoad"></param>
    public void SetLoadPanel(bool isLoad)
    {
        this.loadPanel.gameObject.SetActive(isLoad);
    }

    public void NoticePanel()
    {
        // A marker file named "V" + userVersion + ".js" in streamingAssetsPath records that this
        // version's notice was already shown. If the file is missing, the notice opens and the
        // file is created, so later calls with the same version return early.
        if (File.Exists(Application.streamingAssetsPath + "/V" + PublicAttribute.userVersion + ".js"))
        {
            return;

        }
        else
        {
            noticePanelTwo.SetActive(true);
            noticePanelTwo.GetComponent<NoticePanelTwo>().StartInt();
            File.Create(Application.streamingAssetsPath + "/V" + PublicAttribute.userVersion + ".js");
        }
    }

    /// <summary>
    /// Opens the same notice unconditionally, with no marker check and no marker file created.
    /// </summary>
    public void NoticePanelShow()
    {
        noticePanelTwo.SetActive(true);
        noticePanelTwo.GetComponent<NoticePanelTwo>().StartInt();
    }

    void Update()
	{
		
	}

	#region 旋转菊花图
	void FixedUpdate() 
	{
		// Each spinner turns 1 degree about Z per physics step, even while hidden; with Unity's
		// default 0.02 s fixed step, that is 50 degrees per second.
		loadLineImage.Rotate(new Vector3(0, 0, 1));
		loadImage.Rotate (new Vector3 (0, 0, 1));
		imagLoad.Rotate (new Vector3 (0, 0, 1));
	}
	#endregion


	#region 显示收藏面板
	public void showCollectPanel(CollectType collectType, CollectOptionType optionType)
	{
		
	}
	#endregion

    /// <summary>
    /// 显示重启面板
    /// </summary>
    /// <param name="visible"></param>
    public void SetRestartPanelVisible(bool visible)
    {
        // Shade and restart-process panel toggle together; the panel's No button calls this with
        // false.
        ShadeOnOff(visible);
        this.restartProcessPanel.SetActive(visible);
    }
}
