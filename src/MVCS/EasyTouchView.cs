/*
 * Connects the on-screen camera controls to controller.easyTouchControl. Three joysticks are
 * looked up, four direction buttons each send a direction, and four long-press buttons send a
 * one-unit horizontal or vertical move both on click and while held. Lookups and the controller
 * reference are set in Awake, not in InitViews, which stays empty. Event registration on
 * easyTouchControl follows the view's enabled state, and the panel's CanvasGroup alpha changes on
 * hover only while nothing is selected.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace MVCS {
public class EasyTouchView : UIPanel,IPointerEnterHandler,IPointerExitHandler {

	public ControllerManager controller;

	/// <summary>
	/// 水平滑动控制
	/// </summary>
	public ETCJoystick hontizontalJoy;

	/// <summary>
	/// 垂直滑动控制
	/// </summary>
	public ETCJoystick verticalJoy;


	/// <summary>
	/// 水平垂直控制
	/// </summary>
	public ETCJoystick circleJoy;


	private Button btn_Left;
	private Button btn_Right;
	private Button btn_Up;
	private Button btn_Bottom;

	private ButtonLongPress btn_RotateUp;
	private ButtonLongPress btn_RotateDown;

	private ButtonLongPress btn_DisBack;
	private ButtonLongPress btn_DisForward;

	public CanvasGroup easyTouchGroup;
	protected override void InitViews()
	{
	}

	void Awake()
	{
		// hontizontalJoy is bound to the CameraAngle joystick and verticalJoy to the
		// CameraDistance one.
		this.hontizontalJoy = transform.Find("CameraAngle/CirclelJoystick").GetComponent<ETCJoystick> ();
		this.circleJoy = transform.Find("CameraCenter/CirclelJoystick").GetComponent<ETCJoystick> ();

		this.verticalJoy = transform.Find("CameraDistance/CirclelJoystick").GetComponent<ETCJoystick> ();

		Transform ButtonHolderCenter = transform.Find ("CameraCenter/Btn_Holder");

		btn_Left = ButtonHolderCenter.Find ("Btn_Left").GetComponent<Button> ();
		btn_Right = ButtonHolderCenter.Find ("Btn_Right").GetComponent<Button> ();
		btn_Bottom = ButtonHolderCenter.Find ("Btn_Down").GetComponent<Button> ();
		btn_Up = ButtonHolderCenter.Find ("Btn_Up").GetComponent<Button> ();

		this.btn_RotateDown = transform.Find ("CameraAngle/Btn_Holder/Btn_Down").GetComponent<ButtonLongPress> ();
		this.btn_RotateUp = transform.Find ("CameraAngle/Btn_Holder/Btn_Up").GetComponent<ButtonLongPress> ();

		// As named, DisForward is the Down button and DisBack the Up button under CameraDistance.
		this.btn_DisForward = transform.Find ("CameraDistance/Btn_Holder/Btn_Down").GetComponent<ButtonLongPress> ();
		this.btn_DisBack = transform.Find ("CameraDistance/Btn_Holder/Btn_Up").GetComponent<ButtonLongPress> ();

		this.easyTouchGroup = this.GetComponent<CanvasGroup> ();

		// The controller is fetched here because Unity runs Awake before OnEnable on the same
		// object, and OnEnable already needs easyTouchControl.
		this.controller = Singleton<ControllerManager>.Instance;
		controller.easyTouchControl.SetCanvasGroup(false);
	}

	protected override void InitListener()
	{
		this.btn_Up.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnDirectionClick(EasyTouchControl.Direction.UP);
			}
		);
		this.btn_Bottom.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnDirectionClick(EasyTouchControl.Direction.BOTTOM);
			}
		);
		this.btn_Left.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnDirectionClick(EasyTouchControl.Direction.LEFT);
			}
		);
		this.btn_Right.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnDirectionClick(EasyTouchControl.Direction.RIGHT);
			}
		);

		// Only the x component carries the sign: RotateUp sends 1 and RotateDown -1 to
		// OnHonzitalMove, while DisForward sends -1 and DisBack 1 to OnVerticalMove; y is always
		// 0.
		this.btn_RotateUp.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnHonzitalMove(new Vector2(1,0));
			}
		);

		this.btn_RotateDown.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnHonzitalMove(new Vector2(-1,0));
			}
		);

		this.btn_DisForward.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnVerticalMove(new Vector2(-1,0));
			}
		);

		this.btn_DisBack.onClick.AddListener(
			delegate {
				controller.easyTouchControl.OnVerticalMove(new Vector2(1,0));
			}
		);

		// onPress repeats the same vectors as onClick, so a held button reports the same step as a
		// tap, as often as ButtonLongPress raises it.
		this.btn_RotateUp.onPress.AddListener(
			delegate {
				controller.easyTouchControl.OnHonzitalMove(new Vector2(1,0));
			}
		);

		this.btn_RotateDown.onPress.AddListener(
			delegate {
				controller.easyTouchControl.OnHonzitalMove(new Vector2(-1,0));
			}
		);

		this.btn_DisForward.onPress.AddListener(
			delegate {
				controller.easyTouchControl.OnVerticalMove(new Vector2(-1,0));
			}
		);

		this.btn_DisBack.onPress.AddListener(
			delegate {
				controller.easyTouchControl.OnVerticalMove(new Vector2(1,0));
			}
		);
	}

	void Update(){
		controller.easyTouchControl.SetEasyTouchIsMove();
	}

	void OnEnable(){
		// Paired with UnRegisterEvent in OnDisable, so the handlers are active only while the view
		// is enabled.
		controller.easyTouchControl.RegisterEvent ();
	}

	void OnDisable(){
		controller.easyTouchControl.UnRegisterEvent ();
	}

	#region EasyTouch场景元素的关系
	// 未选中物体时，鼠标进入EasyTouchView组件变为不透明，鼠标离开后恢复半透明
	public void OnPointerEnter (PointerEventData eventData)
	{
		var go = controller.allItemControl.SelectItemGo;
		// Unity's null check also treats a destroyed selection as none; while an item is selected,
		// the alpha is left as it is.
		if (!go) {
			easyTouchGroup.alpha = 1;
		}
	}

	public void OnPointerExit (PointerEventData eventData)
	{
		var go = controller.allItemControl.SelectItemGo;
		if (!go) {
			easyTouchGroup.alpha = 0.7f;
		}
	}
	#endregion
}

}
