/*
 * Looks up the bottom bar's child panels by name, hands each one to the shared bottomBarItem list
 * in controller.bottomBarControl, hides them all, and then asks
 * bottomBarControl.ChooseBottomBarModel every frame to pick what to show. InitViews must run
 * before InitListener, because the listener step reads the fields that the lookups fill. The video
 * button only activates the video panel, and the marquee image and text are exposed through
 * properties for other code to drive.
 */
using MVCS;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BottomBarView : UIPanel {

	public ControllerManager controller;
    private GameObject selectItemHolder;
    private GameObject unSelectItemHolder;
    private GameObject buildCameraHolder;
    private GameObject customActionHolder;
    private GameObject customActionHolder_1;
    private GameObject selectItem;
	private GameObject twoDSelectHolder;
	private GameObject twoDSelectItem;
	private GameObject twoDCustomAction;
	private GameObject twoDBuildCamera;
	private GameObject twoDCameraWait;
	public Button VideoButton;
	private GameObject focusDepthmodelPanel;
	private GameObject brushModelHolder;
	private Image imgMarquee;
	private Text txtMarquee;


	public Text TxtMarquee {
		get {
			return txtMarquee;
		}

		set {
			txtMarquee = value;
		}
	}

	public Image ImgMarquee {
		get {
			return imgMarquee;
		}

		set {
			imgMarquee = value;
		}
	}

	/// <summary>
	/// Calls Hide on the same thirteen holders that InitListener registers, so the bar starts with
	/// none of them visible.
	/// </summary>
	public void closeTittle() {
		focusDepthmodelPanel.Hide();
		selectItemHolder.Hide();
		unSelectItemHolder.Hide();
        buildCameraHolder.Hide();
        customActionHolder.Hide();
        customActionHolder_1.Hide();
		twoDSelectHolder.Hide();
		twoDSelectItem.Hide();
		twoDCustomAction.Hide();
		twoDBuildCamera.Hide();
		selectItem.Hide();
		twoDCameraWait.Hide();
		brushModelHolder.Hide();
	}


	/// <summary>
	///  抽象方法 
	/// </summary>
	protected override void InitViews() {
		controller = Singleton<ControllerManager>.Instance;

		// Each lookup uses transform.Find, which returns null for a missing child, so renaming a
		// child in the prefab makes the following .gameObject or GetComponent access throw a
		// NullReferenceException.
		this.selectItemHolder = transform.Find ("SelectItemHolder").gameObject;
		this.unSelectItemHolder = transform.Find ("UnSelectItemHolder").gameObject;
        this.buildCameraHolder = transform.Find("BuildCamera").gameObject;
        this.customActionHolder = transform.Find("CustomAction").gameObject;
        this.customActionHolder_1 = transform.Find("CustomAction_1").gameObject;
        this.selectItem = transform.Find("SelectItem").gameObject;
		this.twoDSelectHolder = transform.Find ("TwoDSelectHolder").gameObject;
		this.twoDSelectItem = transform.Find ("TwoDSelectItem").gameObject;
		this.twoDCustomAction = transform.Find ("TwoDCustomAction_1").gameObject;
		this.twoDBuildCamera = transform.Find ("TwoDBuildCamera").gameObject;
		// The field keeps the name twoDCameraWait but is bound to the child called
		// TwoDUnSelectItemHolder.
		this.twoDCameraWait = transform.Find ("TwoDUnSelectItemHolder").gameObject;
		this.VideoButton = transform.Find ("VideoButton").GetComponent<Button> ();
		this.focusDepthmodelPanel = transform.Find ("FocusDepthmodelPanel").gameObject;
		this.brushModelHolder = transform.Find ("TwoDBrushModelHolder").gameObject;
		this.imgMarquee = this.transform.Find("MinHint/imgMarquee").GetComponent<Image>();
		// GetComponentInChildren checks the image object itself before its descendants, so the
		// first Text found there becomes the marquee text.
		this.txtMarquee = this.imgMarquee.GetComponentInChildren<Text>();

	}

	protected override void InitListener() {

		// Appends all thirteen holders to the bottomBarItem list owned by
		// controller.bottomBarControl, which is how that controller reaches them.
		controller.bottomBarControl.bottomBarItem.Add (selectItemHolder);
		controller.bottomBarControl.bottomBarItem.Add(unSelectItemHolder);
        controller.bottomBarControl.bottomBarItem.Add(buildCameraHolder);
        controller.bottomBarControl.bottomBarItem.Add(customActionHolder);
        controller.bottomBarControl.bottomBarItem.Add(customActionHolder_1);
        controller.bottomBarControl.bottomBarItem.Add(selectItem);
		controller.bottomBarControl.bottomBarItem.Add(twoDSelectHolder);
		controller.bottomBarControl.bottomBarItem.Add(twoDSelectItem);
		controller.bottomBarControl.bottomBarItem.Add(twoDCustomAction);
		controller.bottomBarControl.bottomBarItem.Add(twoDBuildCamera);
		controller.bottomBarControl.bottomBarItem.Add(twoDCameraWait);
		controller.bottomBarControl.bottomBarItem.Add(focusDepthmodelPanel);
		controller.bottomBarControl.bottomBarItem.Add(brushModelHolder);

		// 关闭所有
		closeTittle ();

		// Opens the video panel only by activating its GameObject; nothing here hides it again.
		this.VideoButton.onClick.AddListener(
			delegate {
				controller.view.videoPanel.gameObject.SetActive(true);
			}
		);
	}
	void Update () {

		// Runs every frame while this view is active, so the bottom bar mode is re-evaluated
		// continuously rather than on events.
		controller.bottomBarControl.ChooseBottomBarModel();
        
    }
}
