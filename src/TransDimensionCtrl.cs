/*
 * Drives a floating transform panel that follows a selected object on screen and applies scale,
 * rotation and vertical moves to it. A caller binds the object with setTrans and releases it with
 * clearTrans. While an object is held, an Update stream repositions the panel every frame, and the
 * drag controls call scaleUpdate, rotateX/Y/Z and verticalPosition. Each of those calls first
 * passes checkModule. When the object's parent is not the object pool, the change is spread to its
 * siblings or applied to the parent.
 */
using Manager;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

public class TransDimensionCtrl : MonoBehaviour {

	private CanvasGroup mGroup;
	public Transform mTrans;
	private Vector2 offset;
	private Transform leftBottom;
	private Transform rightTop;
	private Image imgCustomAction;
	private Image imgVerticalMove;
	private float height;
	private float width;
	/// <summary>
	/// Degrees per second for one unit of dir in the rotate methods.
	/// </summary>
	private const float rotateStep = 60f;

	private void Start () {
		mGroup = GetComponent<CanvasGroup>();
		mGroup.blocksRaycasts = true;

		// Places the panel 100 screen pixels above the target's projected position, before
		// clamping.
		offset = new Vector2(0, 100);
		leftBottom = GameObject.Find("UIRoot").transform.Find("AreaTrans/LeftBottom");
		rightTop = GameObject.Find("UIRoot").transform.Find("AreaTrans/RightTop");

		RectTransform rectTransform = transform as RectTransform;
		// Half extents of this panel's rect, used to keep the whole panel between the two corner
		// markers.
		width = rectTransform.rect.width / 2;
		height = rectTransform.rect.height / 2;


		// Runs only once both markers were found and a target is held, so positionLimit never sees
		// a null mTrans.
		this.UpdateAsObservable()
			.Where(_=> leftBottom && rightTop)
			.Where(_=> mTrans)
			.Subscribe(_=> {
				positionLimit();
			});

		initViews();
		canvasGroupStatus(false);
	}

	private void initViews() {
		imgCustomAction = transform.Find("CustomAction").GetComponent<Image>();
		imgVerticalMove = transform.Find("Position").GetComponent<Image>();

		Button btnCustomAction = imgCustomAction.GetComponent<Button>();
		btnCustomAction.OnClickAsObservable()
			.Subscribe(_=> {
				GameManager.Instance.EnterCustomModel();
				canvasGroupStatus(false);
			});

		canvasGroupStatus(false);
	}

	/// <summary>
	/// Example: a target that projects to (50, 300) gives a newPosition of (50, 400). With a half
	/// width of 80 and leftBottom at x 0, 50 - 80 &lt; 0, so x becomes 80. On each axis the lower
	/// bound is checked first, and only one side is corrected.
	/// </summary>
	private void positionLimit() {
		Vector2 currentPosition = Camera.main.WorldToScreenPoint(mTrans.position);
		Vector3 newPosition = currentPosition + offset;

		if (newPosition.x - width < leftBottom.position.x) {
			newPosition.x = leftBottom.position.x + width;
		} else if (newPosition.x + width > rightTop.position.x) {
			newPosition.x = rightTop.position.x - width;
		}

		if (newPosition.y - height < leftBottom.position.y) {
			newPosition.y = leftBottom.position.y + height;
		} else if (newPosition.y + height > rightTop.position.y) {
			newPosition.y = rightTop.position.y - height;
		}
		transform.position = newPosition;
	}

	/// <summary>
	/// 设置可见状态
	/// </summary>
	/// <param name="status">false:不可见</param>
	private void canvasGroupStatus (bool status) {
		// Alpha and interactable follow status, but the active state depends only on whether
		// GameManager has a selected item. So status true still hides the panel when nothing is
		// selected.
		mGroup.alpha = status ? 1 : 0;
		mGroup.interactable = status;
        GameManager manager=GameManager.Instance;
		if(manager.mSelectItemGo==null){
			transform.gameObject.SetActive(false);
			return;
		}
		transform.gameObject.SetActive(true);
	}

	public void isVisible(bool visible) {
		canvasGroupStatus(visible);
	}

	public void setTrans(Transform trans) {
		canvasGroupStatus(true);
		
		// The custom action button appears only for targets carrying IKSolverFullBodyControl, and
		// the vertical move control appears only in three-dimensional mode.
		imgCustomAction.gameObject.SetActive(trans.GetComponent<IKSolverFullBodyControl>() != null);
		imgVerticalMove.gameObject.SetActive(GameManager.Instance.mDimension == Dimension.THREE);
		// Assigned after the panel is shown; from this point the Update stream starts tracking the
		// target.
		mTrans = trans;
	}

	public void clearTrans() {
		mTrans = null;
		canvasGroupStatus(false);
		imgCustomAction.gameObject.Show();
	}

	/// <summary>
	/// 改变Scale
	/// </summary>
	/// <param name="dir">Dir. -1表示缩小，1表示放大</param>
	public void scaleUpdate(int dir) {
		if (!checkModule()) {
			return;
		}

		Vector3 scale = mTrans.localScale;
		// Grows by dir * 0.5 per second: at a deltaTime of 0.02 and dir 1, each axis gains 0.01.
		scale += Vector3.one * dir * Time.deltaTime * .5f;

		// Precondition: mTrans has a parent. Outside the object pool, every sibling receives the
		// target's new scale, overwriting any scale it had.
		if (mTrans.parent.gameObject != GameManager.Instance.m_ObjectPool) {
			foreach (Transform item in mTrans.parent) {
				item.localScale = scale;
			}
		} else {
			mTrans.localScale = scale;
		}
	}

	/// <summary>
	/// 改变X轴旋转的角度
	/// </summary>
	/// <param name="dir"></param>
	public void rotateX(int dir) {
		if (!checkModule()) {
			return;
		}

		if (mTrans.parent.gameObject != GameManager.Instance.m_ObjectPool) {
			foreach (Transform item in mTrans.parent) {
				// Each item turns about its own right axis, so the rotation is around local X; for
				// example, dir 2 at a deltaTime of 0.02 gives 2.4 degrees.
				item.Rotate(item.right, Time.deltaTime * dir * rotateStep, Space.World);
			}
		} else {
			mTrans.Rotate(mTrans.right, Time.deltaTime * dir * rotateStep, Space.World);
		}

	}

	/// <summary>
	/// 改变Z轴旋转的角度
	/// </summary>
	/// <param name="dir"></param>
	public void rotateZ(int dir) {
		if (!checkModule()) {
			return;
		}

		if (mTrans.parent.gameObject != GameManager.Instance.m_ObjectPool) {
			foreach (Transform item in mTrans.parent) {
				// Each item turns about its own forward axis, that is local Z, at 60 degrees per
				// second per unit of dir.
				item.Rotate(item.forward, Time.deltaTime * dir * rotateStep, Space.World);
			}
		} else {
			Debug.Log("s2s");
			mTrans.Rotate(mTrans.forward, Time.deltaTime * dir * rotateStep, Space.World);
		}
	}

	/// <summary>
	/// 改变Y轴旋转的角度
	/// </summary>
	/// <param name="dir"></param>
	public void rotateY(int dir) {
		if (!checkModule()) {
			return;
		}

		if (mTrans.parent.gameObject != GameManager.Instance.m_ObjectPool) {
			foreach (Transform item in mTrans.parent) {
				// Follows the same pattern as rotateX, but turns each item about its own up axis.
				item.Rotate(item.up, Time.deltaTime * dir * rotateStep, Space.World);
			}
		} else {
			mTrans.Rotate(mTrans.up, Time.deltaTime * dir * rotateStep, Space.World);
		}
	}

	/// <summary>
	/// 上下平移
	/// </summary>
	/// <param name="dir"></param>
	public void verticalPosition(int dir) {
		if (!checkModule()) {
			return;
		}

		if (mTrans.parent.gameObject != GameManager.Instance.m_ObjectPool) {
			// Grouped targets move by translating the shared parent, so siblings keep their
			// relative offsets; the speed is one world unit per second per unit of dir.
			mTrans.parent.Translate(Vector3.up * Time.deltaTime * dir, Space.World);
		} else {
			mTrans.Translate(Vector3.up * Time.deltaTime * dir, Space.World);
		}
	}

	/// <summary>
	/// 拖动事件开始
	/// </summary>
	public void onBeginDrag() {
		if (!checkModule()) {
			return;
		}

		// Hides the panel and freezes item movement for the length of the drag. onEndDrag reverses
		// both, so the two calls must come in pairs.
		isVisible(false);
		BaseItem baseItem = mTrans.GetComponent<BaseItem>();
		// A BaseItem is locked only in three-dimensional mode, and a BaseItemObject only in
		// two-dimensional mode.
		if (baseItem && GameManager.Instance.mDimension == Dimension.THREE) {
			baseItem.setCanMove(false);
		}

		BaseItemObject baseItemObject = mTrans.GetComponent<BaseItemObject>();
		if (baseItemObject && GameManager.Instance.mDimension == Dimension.TWO) {
			baseItemObject.moveStatus(false);
		}
	}

	/// <summary>
	/// 拖动事件结束
	/// </summary>
	public void onEndDrag() {
		if (!checkModule()) {
			return;
		}

		isVisible(true);
		BaseItem baseItem = mTrans.GetComponent<BaseItem>();
		if (baseItem && GameManager.Instance.mDimension == Dimension.THREE) {
			baseItem.setCanMove(true);
		}

		BaseItemObject baseItemObject = mTrans.GetComponent<BaseItemObject>();
		if (baseItemObject && GameManager.Instance.mDimension == Dimension.TWO) {
			baseItemObject.moveStatus(true);
		}
	}

	/// <summary>
	/// 检查是否可以响应
	/// </summary>
	/// <returns></returns>
	private bool checkModule() {
		// Shared gate for every manipulation: having no target, or being in custom action mode,
		// blocks all changes.
		if (!mTrans) {
			return false;
		}

		if (GameManager.Instance.mOperatingType == OperatingType.CustomAction) {
			return false;
		}

		return true;
	}
}
