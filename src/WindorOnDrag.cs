/*
 * A drag handle on the floating edit window that rotates, raises or scales the selected scene
 * objects, depending on its Type. OnBeginDrag records a user-behaviour entry and, for
 * multi-selection, the centroid of the selected items. OnDrag locks out the other handles in
 * popupWindow.transChildList and applies the step. It rotates every ctrl-selected item directly
 * when more than one is selected and the main item's ClickCount is below 2; otherwise it delegates
 * to floatingWindow. OnEndDrag sets the selection flags and re-enables all handles. The child
 * "Image" works as a hover highlight.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;

public class WindorOnDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Chooses which branch of OnDrag this handle runs and which label OnBeginDrag records.
	/// </summary>
	public enum Type
	{
		RotationX,
		RotationY,
		RotationZ,
		Position,
		Scale
	}

	public Type type;

	/// <summary>
	/// v_x, v_y and v_z are running sums for the centroid; they are reset at the start of each
	/// drag.
	/// </summary>
	private float v_x;

	private float v_y;

	private float v_z;

	/// <summary>
	/// Pivot for the RotationY multi-selection orbit. It is recomputed only when more than one item
	/// is selected at drag start.
	/// </summary>
	private Vector3 Center;

	private ControllerManager controller;

	public void Awake()
	{
		controller = Singleton<ControllerManager>.Instance;
		// The hover image starts hidden and is shown only between pointer enter and exit.
		base.transform.Find("Image").gameObject.SetActive(value: false);
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		base.transform.Find("Image").gameObject.SetActive(value: true);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		base.transform.Find("Image").gameObject.SetActive(value: false);
	}

	public void OnDrag(PointerEventData eventData)
	{
		// Any exception thrown during a step is caught and discarded, leaving whatever transforms
		// were already changed in that step.
		try
		{
			// Handles are matched by GameObject name. Every other handle is disabled and this one
			// is enabled, so only the dragged handle responds until OnEndDrag.
			for (int i = 0; i < controller.view.popupWindow.transChildList.Count; i++)
			{
				if (controller.view.popupWindow.transChildList[i].gameObject.name != base.gameObject.name)
				{
					if (controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>() != null)
					{
						controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>().enabled = false;
					}
				}
				else if (controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>() != null)
				{
					controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>().enabled = true;
				}
			}
			// A ClickCount of 2 or more on the main selected item forces the single-object path
			// even when several items are ctrl-selected.
			bool clickedTwice = false;
			ItemStatesControl itemStatesControl = null;
			switch (type)
			{
			case Type.RotationX:
				// When checkModule returns false, the rotation handles do nothing for this step.
				if (!controller.floatingWindow.checkModule())
				{
					return;
				}
				if (controller.allItemControl.SelectItemGo.tag == "Charactor")
				{
					itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
					if (itemStatesControl)
					{
						// clickedTwice stays false when the selected object has no ItemStatesControl,
						// which leaves the multi-selection path open.
						clickedTwice = itemStatesControl.ClickCount >= 2;
					}
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int j = 0; j < controller.allItemControl.CtrlSelectItems.Count; j++)
						{
							if (controller.allItemControl.CtrlSelectItems[j].tag == "Charactor")
							{
								// The angle is deltaTime × truncated delta × 60. A delta.y of 3.7
								// becomes 3, giving 3° at a 1/60 s frame, and a delta under 1
								// gives no rotation. Each item's own tag decides the sign.
								controller.allItemControl.CtrlSelectItems[j].transform.Rotate(controller.allItemControl.CtrlSelectItems[j].transform.right, Time.deltaTime * -(int)eventData.delta.y * 60f);
							}
							else
							{
								controller.allItemControl.CtrlSelectItems[j].transform.Rotate(controller.allItemControl.CtrlSelectItems[j].transform.right, Time.deltaTime * (int)eventData.delta.y * 60f);
							}
						}
					}
					else
					{
						// A character as the main selection passes the negated vertical delta,
						// while other objects pass it unchanged below.
						controller.floatingWindow.rotateX(-(int)eventData.delta.y);
					}
				}
				else
				{
					itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
					if (itemStatesControl)
					{
						clickedTwice = itemStatesControl.ClickCount >= 2;
					}
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int k = 0; k < controller.allItemControl.CtrlSelectItems.Count; k++)
						{
							if (controller.allItemControl.CtrlSelectItems[k].tag == "Charactor")
							{
								controller.allItemControl.CtrlSelectItems[k].transform.Rotate(controller.allItemControl.CtrlSelectItems[k].transform.right, Time.deltaTime * -(int)eventData.delta.y * 60f);
							}
							else
							{
								controller.allItemControl.CtrlSelectItems[k].transform.Rotate(controller.allItemControl.CtrlSelectItems[k].transform.right, Time.deltaTime * (int)eventData.delta.y * 60f);
							}
						}
					}
					else
					{
						controller.floatingWindow.rotateX((int)eventData.delta.y);
					}
				}
				break;
			case Type.RotationY:
				if (!controller.floatingWindow.checkModule())
				{
					return;
				}
				if (controller.allItemControl.SelectItemGo.tag == "Charactor")
				{
					itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
					if (itemStatesControl)
					{
						clickedTwice = itemStatesControl.ClickCount >= 2;
					}
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int l = 0; l < controller.allItemControl.CtrlSelectItems.Count; l++)
						{
							// All items orbit the shared Center around world up, so the group
							// turns as a whole instead of each item spinning in place.
							controller.allItemControl.CtrlSelectItems[l].transform.RotateAround(Center, Vector3.up, Time.deltaTime * -(int)eventData.delta.x * 60f);
						}
					}
					else
					{
						controller.floatingWindow.rotateY(-(int)eventData.delta.x);
					}
				}
				else
				{
					itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
					if (itemStatesControl)
					{
						clickedTwice = itemStatesControl.ClickCount >= 2;
					}
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int m = 0; m < controller.allItemControl.CtrlSelectItems.Count; m++)
						{
							controller.allItemControl.CtrlSelectItems[m].transform.RotateAround(Center, Vector3.up, Time.deltaTime * -(int)eventData.delta.x * 60f);
						}
					}
					else if (controller.allItemControl.SelectItemGo.tag != "uiselect")
					{
						// For objects that are not characters and not "uiselect", the Y handle
						// drives floatingWindow.rotateZ.
						controller.floatingWindow.rotateZ(-(int)eventData.delta.x);
					}
					else
					{
						// For "uiselect" items, the floating window's mTrans is turned about its
						// own up axis; this is skipped when mTrans is missing.
						Transform mTrans = controller.floatingWindow.mTrans;
						if (mTrans)
						{
							mTrans.Rotate(mTrans.up, Time.deltaTime * -(int)eventData.delta.x * 60f);
						}
					}
				}
				break;
			case Type.RotationZ:
				if (!controller.floatingWindow.checkModule())
				{
					return;
				}
				// In RotationZ, clickedTwice is read before the tag branch, and the non-character
				// branch reads it again.
				itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
				if (itemStatesControl)
				{
					clickedTwice = itemStatesControl.ClickCount >= 2;
				}
				if (controller.allItemControl.SelectItemGo.tag == "Charactor")
				{
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int num = 0; num < controller.allItemControl.CtrlSelectItems.Count; num++)
						{
							if (controller.allItemControl.CtrlSelectItems[num].tag == "Charactor")
							{
								// Characters tilt around their forward axis and other items spin
								// around their up axis.
								controller.allItemControl.CtrlSelectItems[num].transform.Rotate(controller.allItemControl.CtrlSelectItems[num].transform.forward, Time.deltaTime * (int)eventData.delta.x * 60f);
							}
							else
							{
								controller.allItemControl.CtrlSelectItems[num].transform.Rotate(controller.allItemControl.CtrlSelectItems[num].transform.up, Time.deltaTime * (int)eventData.delta.x * 60f);
							}
						}
					}
					else
					{
						controller.floatingWindow.rotateZ((int)eventData.delta.x);
					}
				}
				else
				{
					itemStatesControl = controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>();
					if (itemStatesControl)
					{
						clickedTwice = itemStatesControl.ClickCount >= 2;
					}
					if (!clickedTwice && controller.allItemControl.CtrlSelectItems.Count > 1)
					{
						for (int n = 0; n < controller.allItemControl.CtrlSelectItems.Count; n++)
						{
							if (controller.allItemControl.CtrlSelectItems[n].tag == "Charactor")
							{
								controller.allItemControl.CtrlSelectItems[n].transform.Rotate(controller.allItemControl.CtrlSelectItems[n].transform.forward, Time.deltaTime * (int)eventData.delta.x * 60f);
							}
							else
							{
								controller.allItemControl.CtrlSelectItems[n].transform.Rotate(controller.allItemControl.CtrlSelectItems[n].transform.up, Time.deltaTime * (int)eventData.delta.x * 60f);
							}
						}
					}
					else if (controller.allItemControl.SelectItemGo.tag != "uiselect")
					{
						// Non-character, non-"uiselect" objects get rotateY from the Z handle, and
						// "uiselect" objects get a negated rotateZ.
						controller.floatingWindow.rotateY((int)eventData.delta.x);
					}
					else
					{
						controller.floatingWindow.rotateZ(-(int)eventData.delta.x);
					}
				}
				break;
			case Type.Position:
				// Only the vertical drag component moves the object up or down.
				controller.floatingWindow.verticalPosition((int)eventData.delta.y);
				break;
			case Type.Scale:
				// Horizontal and vertical deltas are summed before truncation, so (4, 3) scales by
				// 7 and (2, −2) by 0.
				controller.floatingWindow.scaleUpdate((int)(eventData.delta.y + eventData.delta.x));
				break;
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		v_x = 0f;
		v_y = 0f;
		v_z = 0f;
		// Example: items at x 0 and 4 give Center.x 2. With one item or none, Center keeps its
		// previous value.
		if (controller.allItemControl.CtrlSelectItems.Count > 1)
		{
			for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
			{
				v_x += controller.allItemControl.CtrlSelectItems[i].transform.position.x;
				v_y += controller.allItemControl.CtrlSelectItems[i].transform.position.y;
				v_z += controller.allItemControl.CtrlSelectItems[i].transform.position.z;
			}
			Center = new Vector3(v_x / controller.allItemControl.CtrlSelectItems.Count, v_y / controller.allItemControl.CtrlSelectItems.Count, v_z / controller.allItemControl.CtrlSelectItems.Count);
		}
		switch (type)
		{
		case Type.RotationX:
			// Each type records a behaviour entry whose label names the kind of adjustment being
			// made.
			controller.userBehavior.FloatingWindow("物体前后倾斜调整", null, "-");
			break;
		case Type.RotationY:
			controller.userBehavior.FloatingWindow("物体旋转调整", null, "-");
			break;
		case Type.RotationZ:
			controller.userBehavior.FloatingWindow("物体左右倾斜调整", null, "-");
			break;
		case Type.Position:
			controller.userBehavior.FloatingWindow("物体上下移动调整", null, "-");
			break;
		case Type.Scale:
			controller.userBehavior.FloatingWindow("物体大小调整", null, "-");
			break;
		}
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		// After a multi-selection drag, IsSelectAllItem is set and IsMoveFlag cleared; after a
		// single-item drag, only IsMoveFlag is set.
		if (controller.allItemControl.CtrlSelectItems.Count > 1)
		{
			controller.allItemControl.IsSelectAllItem = true;
			controller.allItemControl.IsMoveFlag = false;
		}
		else
		{
			controller.allItemControl.IsMoveFlag = true;
		}
		// Undoes OnDrag's lockout by re-enabling every handle in the list, including this one.
		for (int i = 0; i < controller.view.popupWindow.transChildList.Count; i++)
		{
			if (controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>() != null)
			{
				controller.view.popupWindow.transChildList[i].gameObject.GetComponent<WindorOnDrag>().enabled = true;
			}
		}
	}
}
