/*
 * Copies, pastes, locks, unlocks, binds and unbinds scene objects chosen through the right-click
 * menu or a multi-selection, and hides the menu before each of these actions. Copying keeps
 * references to the source objects along with JSON snapshots of their transforms, plus pose, face,
 * clothes and IK data for objects tagged "Charactor". Pasting takes fresh instances from the
 * object pool, loading them through a callback when ItemData marks them IsAB. It places each one,
 * records a TransformCommand, then reapplies the snapshot. A copy must come before a paste, and
 * the paste methods use the copied list whenever it is non-empty, falling back to the single
 * copied object otherwise. Binding keeps groups in bindDic keyed by the first selected object.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using MVCS;

/// <summary>
/// 物体右键操作类
/// </summary>
public class RightClickCommon
{
    /// <summary>
    /// Source object of a single-object copy, taken from the right-click target. The paste methods
    /// use it only when m_CopyGameList is empty.
    /// </summary>
    [HideInInspector]
    public GameObject m_CopyGameObj;
    GameObject SelectItemPartent;
    GameObject BindSelectItemsPartent;

    float v_x, v_y, v_z;
    /// <summary>
    /// Source objects of a multi-object copy, in copy order. Entry i matches snapshot mCopyMans[i],
    /// so both lists must grow and be cleared together.
    /// </summary>
    [HideInInspector]
    public List<GameObject> m_CopyGameList = new List<GameObject>();
    /// <summary>
    /// 绑定物体List
    /// </summary>
    [HideInInspector]
    public Dictionary<GameObject, List<GameObject>> bindDic = new Dictionary<GameObject, List<GameObject>>();
    /// <summary>
    /// JSON snapshot of m_CopyGameObj, made by SavePersonInfo or SaveItemInfo at copy time. It
    /// stays null when no single copy has been made.
    /// </summary>
    [HideInInspector]
    public string mCopyMan;
    /// <summary>
    /// JSON snapshots parallel to m_CopyGameList. The paste loops read the snapshot at the same
    /// index as the source entry.
    /// </summary>
    [HideInInspector]
    public List<string> mCopyMans = new List<string>();



    /// <summary>
    /// Shared controller that supplies the selection, the object pool, the pool root, the command
    /// history and item resets.
    /// </summary>
    ControllerManager controller;
    /// <summary>
    /// Caches the ControllerManager singleton once. The singleton must therefore be available when
    /// this object is constructed.
    /// </summary>
    public RightClickCommon()
    {
        this.controller = Singleton<ControllerManager>.Instance;
    }
    /// <summary>
    /// 物体右键操作栏隐藏
    /// </summary>
    public void RightClickPanelHide()
    {
        // Hides the menu only if it is currently active, so a call with the menu already hidden
        // does nothing.
        if (RightClickPanelCtrl.mRightClickPanel.activeSelf)
        {
            RightClickPanelCtrl.mRightClickPanel.Hide();//右键菜单完全隐藏
        }
    }
    /// <summary>
    /// 复制选中物体
    /// </summary>
    public void CopySelectItem()
    {
        // The menu is hidden first, so it is gone even when nothing is copied.
        RightClickPanelHide();
        // Only a selection of two or more uses the list path. With one or zero selected objects,
        // the right-clicked object is copied instead, even if it differs from the single selected
        // one.
        if (controller.allItemControl.CtrlSelectItems.Count > 1)
        {
            // Both lists are cleared together so their indexes stay aligned for the paste loops.
            m_CopyGameList.Clear();
            mCopyMans.Clear();
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                //如果选中物体的父物体不是 ObjectPool  就是绑定物体 存储时 要存储父物体
                if (controller.allItemControl.CtrlSelectItems[i].transform.parent.gameObject != controller.mode.m_ObjectPool.gameObject)
                {
                    // A selected object whose parent is not the pool root belongs to a bound
                    // group, so the parent is copied in its place. The Contains check stores that
                    // parent once. For example, selecting two children of the same group adds one
                    // list entry.
                    if (!m_CopyGameList.Contains(controller.allItemControl.CtrlSelectItems[i].transform.parent.gameObject))
                    {
                        m_CopyGameList.Add(controller.allItemControl.CtrlSelectItems[i].transform.parent.gameObject);
                        // The group parent is always saved with SaveItemInfo, so its snapshot
                        // holds only pos, scale and rotation.
                        mCopyMans.Add(SaveItemInfo(controller.allItemControl.CtrlSelectItems[i].transform.parent.gameObject));
                    }
                    else
                    {
                        continue;
                    }
                }
                else
                {
                    if (!m_CopyGameList.Contains(controller.allItemControl.CtrlSelectItems[i]))
                    {
                        m_CopyGameList.Add(controller.allItemControl.CtrlSelectItems[i]);

                        // Objects tagged "Charactor" get the fuller person snapshot. Others get
                        // the transform-only snapshot.
                        if (controller.allItemControl.CtrlSelectItems[i].tag == "Charactor")
                        {
                            mCopyMans.Add(SavePersonInfo(controller.allItemControl.CtrlSelectItems[i]));
                        }
                        else
                        {
                            mCopyMans.Add(SaveItemInfo(controller.allItemControl.CtrlSelectItems[i]));
                        }
                    }
                }
            }
            // Returning here leaves m_CopyGameObj and mCopyMan as they were. That causes no
            // conflict, because paste checks the list first.
            return;
        }
        // With no right-click target, the method returns before anything is cleared, so any
        // earlier copy is still available to paste.
        if (!RightClickPanelCtrl.mRightClickSelectItem)
        {
            return;
        }
        // Emptying the list sends the next paste down the single-object path. mCopyMan is reset so
        // that a failed snapshot cannot leave an old one behind.
        mCopyMan = null;
        m_CopyGameList.Clear();
        m_CopyGameObj = RightClickPanelCtrl.mRightClickSelectItem;
        m_CopyGameObj.name = RightClickPanelCtrl.mRightClickSelectItem.name;
        // The tag chooses the snapshot kind, and the paste path checks the same tag to choose the
        // matching loader.
        if (m_CopyGameObj.tag == "Charactor")
        {
            mCopyMan = SavePersonInfo(m_CopyGameObj);
        }
        else
        {
            mCopyMan = SaveItemInfo(m_CopyGameObj);
        }


    }
    /// <summary>
    /// 复制后 粘贴物体
    /// </summary>
    public void PasteObjects(bool usePos = false)
    {
        // PasteObjects mirrors PasteSelectItem but takes usePos. When usePos is true, the snapshot
        // position shifted by -1 on z replaces the mouse-based placement, wherever usePos is
        // forwarded.
        RightClickPanelHide();
        // A non-empty copy list takes priority, and this branch returns without looking at
        // m_CopyGameObj.
        if (m_CopyGameList.Count != 0)
        {
            for (int i = 0; i < m_CopyGameList.Count; i++)
            {
                // An ItemData flagged IsAB is loaded through AllocateAB with a callback. Anything
                // else is taken synchronously through Allocate by name.
                if (m_CopyGameList[i].GetComponent<ItemData>() && m_CopyGameList[i].GetComponent<ItemData>().IsAB)
                {
                    // The for loop's i is one shared variable, and the callback may run after the
                    // loop has finished, when i equals Count. Copying it into copyIndex gives each
                    // callback its own index into m_CopyGameList and mCopyMans.
                    int copyIndex = i;
                    GameObject m_PasteItem;
                    // The source name, AbPath and UrlPaht from the source ItemData are passed on.
                    // Every placement step below runs inside the callback, once the instance
                    // arrives.
                    controller.objectPool.AllocateAB(m_CopyGameList[i].name, m_CopyGameList[i].GetComponent<ItemData>().AbPath, m_CopyGameList[i].GetComponent<ItemData>().UrlPaht, (obj) =>
                    {
                        m_PasteItem = obj;

                        // A null instance ends only this callback, so the other list entries are
                        // still pasted.
                        if (!m_PasteItem)
                        {
                            return;
                        }

                        // Find is called twice, and the child named "Trigger" is shown only when
                        // it exists.
                        if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                        {
                            m_PasteItem.transform.Find("Trigger").gameObject.Show();
                        }

                        // In 2D mode the mouse screen position is converted with the main camera.
                        // Its z is then replaced by the first floor's z, so the item lands on that
                        // floor plane whatever depth the conversion produced.
                        if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                        {
                            Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                            Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                            worldPos.z = FloorManager.FirstPositionZ();
                            m_PasteItem.transform.position = worldPos;
                        }
                        else
                        {
                            //判断是否点击到地面，如果没有则按照以前的规则
                            if (PublicAttribute.isHitGroud)
                            {
                                // When the mouse ray hit the ground, the item goes to the stored
                                // mouse space position.
                                m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                            }
                            else
                            {
                                // When the ground was not hit, the offset is taken from the list
                                // entry being pasted.
                                MeshFilter filter = m_CopyGameList[copyIndex].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                                if (filter)
                                {
                                    // The offset is the mesh width scaled by the source's world x
                                    // scale, plus a 0.1 gap. For example, a mesh 2 wide with
                                    // lossyScale.x 1.5 gives 3, so a source at x 4 produces a
                                    // paste at x 7.1, with the source's y and z.
                                    Vector3 size = m_CopyGameList[copyIndex].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                                    float colliderSize = (size.x) * m_CopyGameList[copyIndex].transform.lossyScale.x;
                                    m_PasteItem.transform.position = new Vector3(m_CopyGameList[copyIndex].transform.position.x + colliderSize + 0.1f, m_CopyGameList[copyIndex].transform.position.y, m_CopyGameList[copyIndex].transform.position.z);
                                }
                                else
                                {
                                    // With no MeshFilter on the ItemStatesControl object, the
                                    // mouse space position is used as when the ground was hit.
                                    m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                                }
                            }
                        }
                        // With worldPositionStays false, the position values set above are kept as
                        // local coordinates under the pool root. They therefore match world
                        // coordinates only while that root sits at the origin with no rotation or
                        // scale.
                        m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform, false);
                        // The source's current world rotation is copied. The rotation in the
                        // snapshot, applied below, replaces it again.
                        m_PasteItem.transform.eulerAngles = m_CopyGameList[copyIndex].transform.eulerAngles;
                        // The pasted instance takes the source's name, which is also the key
                        // Allocate uses. Pasted copies can therefore be copied and pasted again
                        // through the pool.
                        m_PasteItem.name = m_CopyGameList[copyIndex].name;
                        // The command is built from the instance's placed position, local rotation
                        // and scale. It is then passed through DestoryTras and added to the
                        // command manager.
                        TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                        trsanformCommand1.DestoryTras();
                        controller.commandManager.AddCommand(trsanformCommand1);
                        // The snapshot is applied after placement, so its scale and rotation (and
                        // its position when usePos is true) win over the values set above.
                        if (m_CopyGameList[copyIndex].tag == "Charactor")
                        {
                            PastePersonInfo(m_PasteItem, mCopyMans[copyIndex], usePos);
                        }
                        else
                        {
                            PasteItemInfo(m_PasteItem, mCopyMans[copyIndex], usePos);
                        }

                        // A pasted group named "BindPartent" is reset child by child. For each
                        // direct child, the object holding its first ItemStatesControl is reset.
                        // Any other object is reset as a whole.
                        if (m_PasteItem.name == "BindPartent")
                        {
                            foreach (Transform item in m_PasteItem.transform)
                            {
                                ItemStatesControl itemStates = item.GetComponentInChildren<ItemStatesControl>();
                                controller.allItemControl.ResetItems(itemStates.gameObject);
                            }
                        }
                        else
                        {
                            controller.allItemControl.ResetItems(m_PasteItem);
                        }
                        // The BoxCollider on a pasted group root is turned off, while its children
                        // were reset individually above.
                        if (m_PasteItem.GetComponent<BoxCollider>() && m_PasteItem.name == "BindPartent")
                        {
                            m_PasteItem.GetComponent<BoxCollider>().enabled = false;
                        }


                    });
                }
                else
                {
                    // Allocate returns the pooled instance at once, so this branch needs neither a
                    // callback nor a captured index.
                    var m_PasteItem = controller.objectPool.Allocate(m_CopyGameList[i].name);
                    // A failed allocation returns from the whole method, so later list entries are
                    // not pasted in this call.
                    if (!m_PasteItem)
                    {
                        return;
                    }

                    if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                    {
                        m_PasteItem.transform.Find("Trigger").gameObject.Show();
                    }

                    // Placement follows the same rules as the loaded-asset branch: the floor plane
                    // in 2D, the mouse point on a ground hit, and otherwise an x offset from the
                    // source.
                    if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                    {
                        Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                        Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                        worldPos.z = FloorManager.FirstPositionZ();
                        m_PasteItem.transform.position = worldPos;
                    }
                    else
                    {
                        //判断是否点击到地面，如果没有则按照以前的规则
                        if (PublicAttribute.isHitGroud)
                        {
                            m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                        }
                        else
                        {
                            MeshFilter filter = m_CopyGameList[i].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                            if (filter)
                            {
                                Vector3 size = m_CopyGameList[i].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                                float colliderSize = (size.x) * m_CopyGameList[i].transform.lossyScale.x;
                                m_PasteItem.transform.position = new Vector3(m_CopyGameList[i].transform.position.x + colliderSize + 0.1f, m_CopyGameList[i].transform.position.y, m_CopyGameList[i].transform.position.z);
                            }
                            else
                            {
                                m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                            }
                        }
                    }
                    m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform, false);
                    m_PasteItem.transform.eulerAngles = m_CopyGameList[i].transform.eulerAngles;
                    m_PasteItem.name = m_CopyGameList[i].name;
                    TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                    trsanformCommand1.DestoryTras();
                    controller.commandManager.AddCommand(trsanformCommand1);
                    // This branch calls the loaders without usePos, so the default false applies,
                    // and the mouse- or offset-based placement stays.
                    if (m_CopyGameList[i].tag == "Charactor")
                    {
                        PastePersonInfo(m_PasteItem, mCopyMans[i]);
                    }
                    else
                    {
                        PasteItemInfo(m_PasteItem, mCopyMans[i]);
                    }

                    if (m_PasteItem.name == "BindPartent")
                    {
                        foreach (Transform item in m_PasteItem.transform)
                        {
                            ItemStatesControl itemStates = item.GetComponentInChildren<ItemStatesControl>();
                            controller.allItemControl.ResetItems(itemStates.gameObject);
                        }
                    }
                    else
                    {
                        controller.allItemControl.ResetItems(m_PasteItem);
                    }
                    if (m_PasteItem.GetComponent<BoxCollider>() && m_PasteItem.name == "BindPartent")
                    {
                        m_PasteItem.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }
            // Returning here keeps the single-object copy from also being pasted in the same call.
            return;
        }

        // Nothing has been copied, so there is nothing to paste.
        if (!m_CopyGameObj)
        {
            return;
        }

        // The single-object path repeats the list logic for m_CopyGameObj and mCopyMan, without
        // index capture or group handling.
        if (m_CopyGameObj.GetComponent<ItemData>() && m_CopyGameObj.GetComponent<ItemData>().IsAB)
        {
            GameObject m_PasteItem;
            controller.objectPool.AllocateAB(m_CopyGameObj.name, m_CopyGameObj.GetComponent<ItemData>().AbPath, m_CopyGameObj.GetComponent<ItemData>().UrlPaht, (obj) =>
            {
                m_PasteItem = obj;

                if (!m_PasteItem)
                {
                    return;
                }

                if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                {
                    m_PasteItem.transform.Find("Trigger").gameObject.Show();
                }

                // In the single-object path the item is reset before it is placed and before the
                // snapshot is applied, not after as in the list path.
                controller.allItemControl.ResetItems(m_PasteItem);

                if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                {
                    Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                    worldPos.z = FloorManager.FirstPositionZ();
                    m_PasteItem.transform.position = worldPos;
                }
                else
                {
                    //判断是否点击到地面，如果没有则按照以前的规则
                    if (PublicAttribute.isHitGroud)
                    {
                        m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                    }
                    else
                    {
                        MeshFilter filter = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                        if (filter)
                        {
                            Vector3 size = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                            float colliderSize = (size.x) * m_CopyGameObj.transform.lossyScale.x;
                            m_PasteItem.transform.position = new Vector3(m_CopyGameObj.transform.position.x + colliderSize + 0.1f, m_CopyGameObj.transform.position.y, m_CopyGameObj.transform.position.z);
                        }
                        else
                        {
                            m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                        }
                    }
                }
                // SetParent without a second argument keeps world position, so the placement
                // computed above holds whatever the pool root's transform is.
                m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform);
                m_PasteItem.transform.eulerAngles = m_CopyGameObj.transform.eulerAngles;
                m_PasteItem.name = m_CopyGameObj.name;
                TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                trsanformCommand1.DestoryTras();
                controller.commandManager.AddCommand(trsanformCommand1);
                // usePos is forwarded here, so the snapshot position less 1 on z can replace the
                // placement.
                if (m_CopyGameObj.tag == "Charactor")
                {
                    PastePersonInfo(m_PasteItem, mCopyMan, usePos);
                }
                else
                {
                    PasteItemInfo(m_PasteItem, mCopyMan, usePos);
                }
            });
        }
        else
        {
            // A null result ends the method before any state changes.
            var m_PasteItem = controller.objectPool.Allocate(m_CopyGameObj.name);
            if (!m_PasteItem)
            {
                return;
            }

            if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
            {
                m_PasteItem.transform.Find("Trigger").gameObject.Show();
            }

            // Reset comes first here as well, matching the loaded-asset single branch.
            controller.allItemControl.ResetItems(m_PasteItem);

            if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
            {
                Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                worldPos.z = FloorManager.FirstPositionZ();
                m_PasteItem.transform.position = worldPos;
            }
            else
            {
                //判断是否点击到地面，如果没有则按照以前的规则
                if (PublicAttribute.isHitGroud)
                {
                    m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos .y, RightClickPanelCtrl.mMouseSpacePos.z);
                }
                else
                {
                    MeshFilter filter = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                    if (filter)
                    {
                        Vector3 size = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                        float colliderSize = (size.x) * m_CopyGameObj.transform.lossyScale.x;
                        m_PasteItem.transform.position = new Vector3(m_CopyGameObj.transform.position.x + colliderSize + 0.1f, m_CopyGameObj.transform.position.y, m_CopyGameObj.transform.position.z);
                    }
                    else
                    {
                        m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                    }
                }
            }
            m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform);
            m_PasteItem.transform.eulerAngles = m_CopyGameObj.transform.eulerAngles;
            m_PasteItem.name = m_CopyGameObj.name;
            TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
            trsanformCommand1.DestoryTras();
            controller.commandManager.AddCommand(trsanformCommand1);
            // usePos is forwarded, as in the loaded-asset single branch.
            if (m_CopyGameObj.tag == "Charactor")
            {
                PastePersonInfo(m_PasteItem, mCopyMan, usePos);
            }
            else
            {
                PasteItemInfo(m_PasteItem, mCopyMan, usePos);
            }
        }
    }
    /// <summary>
    /// 粘贴选中物体
    /// </summary>
    public void PasteSelectItem()
    {
        // Pastes as PasteObjects does, but it has no usePos parameter, so every loader call uses
        // the default false and the mouse or offset placement always holds.
        RightClickPanelHide();
        if (m_CopyGameList.Count != 0)
        {
            // Logs the list size and each entry's name for every paste.
            Debug.Log("m_CopyGameList::"+m_CopyGameList.Count);
            for (int i = 0; i < m_CopyGameList.Count; i++)
            {
                Debug.Log("m_CopyGameList::" + m_CopyGameList[i].name);
                if (m_CopyGameList[i].GetComponent<ItemData>() && m_CopyGameList[i].GetComponent<ItemData>().IsAB)
                {
                    // Captured for the same reason as in PasteObjects: the callback must not read
                    // the shared loop variable after the loop has moved on.
                    int copyIndex = i;
                    GameObject m_PasteItem;
                    controller.objectPool.AllocateAB(m_CopyGameList[i].name, m_CopyGameList[i].GetComponent<ItemData>().AbPath, m_CopyGameList[i].GetComponent<ItemData>().UrlPaht, (obj) =>
                    {
                        m_PasteItem = obj;

                        if (!m_PasteItem)
                        {
                            return;
                        }

                        if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                        {
                            m_PasteItem.transform.Find("Trigger").gameObject.Show();
                        }

                        if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                        {
                            Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                            Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                            worldPos.z = FloorManager.FirstPositionZ();
                            m_PasteItem.transform.position = worldPos;
                        }
                        else
                        {
                            //判断是否点击到地面，如果没有则按照以前的规则
                            if (PublicAttribute.isHitGroud)
                            {
                                m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                            }
                            else
                            {
                                // As in PasteObjects, the fallback offset measures the list entry.
                                MeshFilter filter = m_CopyGameList[copyIndex].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                                if (filter)
                                {
                                    Vector3 size = m_CopyGameList[copyIndex].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                                    float colliderSize = (size.x) * m_CopyGameList[copyIndex].transform.lossyScale.x;
                                    m_PasteItem.transform.position = new Vector3(m_CopyGameList[copyIndex].transform.position.x + colliderSize + 0.1f, m_CopyGameList[copyIndex].transform.position.y, m_CopyGameList[copyIndex].transform.position.z);
                                }
                                else
                                {
                                    m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                                }
                            }
                        }
                        m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform, false);
                        m_PasteItem.transform.eulerAngles = m_CopyGameList[copyIndex].transform.eulerAngles;
                        m_PasteItem.name = m_CopyGameList[copyIndex].name;
                        TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                        trsanformCommand1.DestoryTras();
                        controller.commandManager.AddCommand(trsanformCommand1);
                        if (m_CopyGameList[copyIndex].tag == "Charactor")
                        {
                            // The snapshot restores scale and rotation but never position, because
                            // usePos is not passed.
                            PastePersonInfo(m_PasteItem, mCopyMans[copyIndex]);
                        }
                        else
                        {
                            PasteItemInfo(m_PasteItem, mCopyMans[copyIndex]);
                        }

                        if (m_PasteItem.name == "BindPartent")
                        {
                            foreach (Transform item in m_PasteItem.transform)
                            {
                                ItemStatesControl itemStates = item.GetComponentInChildren<ItemStatesControl>();
                                controller.allItemControl.ResetItems(itemStates.gameObject);
                            }
                        }
                        else
                        {
                            controller.allItemControl.ResetItems(m_PasteItem);
                        }

                        if (m_PasteItem.GetComponent<BoxCollider>() && m_PasteItem.name == "BindPartent")
                        {
                            m_PasteItem.GetComponent<BoxCollider>().enabled = false;
                        }
                    });
                }
                else
                {
                    // Allocation by name. A null result returns from the method and skips the
                    // remaining list entries.
                    var m_PasteItem = controller.objectPool.Allocate(m_CopyGameList[i].name);
                    if (!m_PasteItem)
                    {
                        return;
                    }

                    if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                    {
                        m_PasteItem.transform.Find("Trigger").gameObject.Show();
                    }

                    if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                    {
                        Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                        Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                        worldPos.z = FloorManager.FirstPositionZ();
                        m_PasteItem.transform.position = worldPos;
                    }
                    else
                    {
                        //判断是否点击到地面，如果没有则按照以前的规则
                        if (PublicAttribute.isHitGroud)
                        {
                            m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                        }
                        else
                        {
                            MeshFilter filter = m_CopyGameList[i].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                            if (filter)
                            {
                                Vector3 size = m_CopyGameList[i].GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                                float colliderSize = (size.x) * m_CopyGameList[i].transform.lossyScale.x;
                                m_PasteItem.transform.position = new Vector3(m_CopyGameList[i].transform.position.x + colliderSize + 0.1f, m_CopyGameList[i].transform.position.y, m_CopyGameList[i].transform.position.z);
                            }
                            else
                            {
                                m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                            }
                        }
                    }
                    m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform, false);
                    m_PasteItem.transform.eulerAngles = m_CopyGameList[i].transform.eulerAngles;
                    m_PasteItem.name = m_CopyGameList[i].name;
                    TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                    trsanformCommand1.DestoryTras();
                    controller.commandManager.AddCommand(trsanformCommand1);
                    if (m_CopyGameList[i].tag == "Charactor")
                    {
                        // The same loader selection by tag as the callback branch, again without
                        // usePos.
                        PastePersonInfo(m_PasteItem, mCopyMans[i]);
                    }
                    else
                    {
                        PasteItemInfo(m_PasteItem, mCopyMans[i]);
                    }

                    // Bound groups are reset per child and lose their root BoxCollider, as in
                    // PasteObjects.
                    if (m_PasteItem.name == "BindPartent")
                    {
                        foreach (Transform item in m_PasteItem.transform)
                        {
                            ItemStatesControl itemStates = item.GetComponentInChildren<ItemStatesControl>();
                            controller.allItemControl.ResetItems(itemStates.gameObject);
                        }
                    }
                    else
                    {
                        controller.allItemControl.ResetItems(m_PasteItem);
                    }
                    if (m_PasteItem.GetComponent<BoxCollider>() && m_PasteItem.name == "BindPartent")
                    {
                        m_PasteItem.GetComponent<BoxCollider>().enabled = false;
                    }
                }
            }

            // The list path returns here, so a single copy made earlier is not also pasted.
            return;
        }
        // Stops when neither a list nor a single object has been copied.
        if (!m_CopyGameObj)
        {
            return;
        }

        // A loaded asset needs AllocateAB. Placement, parenting and snapshot loading all happen in
        // the callback.
        if (m_CopyGameObj.GetComponent<ItemData>()&& m_CopyGameObj.GetComponent<ItemData>().IsAB)
        {
            GameObject m_PasteItem;
            controller.objectPool.AllocateAB(m_CopyGameObj.name, m_CopyGameObj.GetComponent<ItemData>().AbPath, m_CopyGameObj.GetComponent<ItemData>().UrlPaht, (obj) =>
            {
                m_PasteItem = obj;

                if (!m_PasteItem)
                {
                    return;
                }

                if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
                {
                    m_PasteItem.transform.Find("Trigger").gameObject.Show();
                }

                // The single instance is reset right after allocation, before placement.
                controller.allItemControl.ResetItems(m_PasteItem);

                if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                {
                    Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                    Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                    worldPos.z = FloorManager.FirstPositionZ();
                    m_PasteItem.transform.position = worldPos;
                }
                else
                {
                    //判断是否点击到地面，如果没有则按照以前的规则
                    if (PublicAttribute.isHitGroud)
                    {
                        m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                    }
                    else
                    {
                        MeshFilter filter = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                        if (filter)
                        {
                            Vector3 size = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                            float colliderSize = (size.x) * m_CopyGameObj.transform.lossyScale.x;
                            m_PasteItem.transform.position = new Vector3(m_CopyGameObj.transform.position.x + colliderSize + 0.1f, m_CopyGameObj.transform.position.y, m_CopyGameObj.transform.position.z);
                        }
                        else
                        {
                            m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                        }
                    }
                }
                // Parenting keeps world position, so the placement above holds.
                m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform);
                m_PasteItem.transform.eulerAngles = m_CopyGameObj.transform.eulerAngles;
                m_PasteItem.name = m_CopyGameObj.name;
                TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
                trsanformCommand1.DestoryTras();
                controller.commandManager.AddCommand(trsanformCommand1);
                if (m_CopyGameObj.tag == "Charactor")
                {
                    // No usePos is passed, so the snapshot's position is ignored.
                    PastePersonInfo(m_PasteItem, mCopyMan);
                }
                else
                {
                    PasteItemInfo(m_PasteItem, mCopyMan);
                }
            });
        }
        else
        {
            // Synchronous single paste. A null allocation ends the method.
            var m_PasteItem = controller.objectPool.Allocate(m_CopyGameObj.name);
            if (!m_PasteItem)
            {
                return;
            }

            if ((m_PasteItem != null) && m_PasteItem.transform.Find("Trigger"))
            {
                m_PasteItem.transform.Find("Trigger").gameObject.Show();
            }

            controller.allItemControl.ResetItems(m_PasteItem);

            if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
            {
                Vector3 twoDimensionPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(twoDimensionPos);
                worldPos.z = FloorManager.FirstPositionZ();
                m_PasteItem.transform.position = worldPos;
            }
            else
            {
                Debug.Log("here!!!!!!!!!!!!!!!");
                //判断是否点击到地面，如果没有则按照以前的规则
                if (PublicAttribute.isHitGroud)
                {
                    m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                }
                else
                {
                    MeshFilter filter = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>();
                    if (filter)
                    {
                        Vector3 size = m_CopyGameObj.GetComponentInChildren<ItemStatesControl>().GetComponent<MeshFilter>().mesh.bounds.size;
                        float colliderSize = (size.x) * m_CopyGameObj.transform.lossyScale.x;
                        m_PasteItem.transform.position = new Vector3(m_CopyGameObj.transform.position.x + colliderSize + 0.1f, m_CopyGameObj.transform.position.y, m_CopyGameObj.transform.position.z);
                    }
                    else
                    {
                        m_PasteItem.transform.position = new Vector3(RightClickPanelCtrl.mMouseSpacePos.x, RightClickPanelCtrl.mMouseSpacePos.y, RightClickPanelCtrl.mMouseSpacePos.z);
                    }
                }
            }
            m_PasteItem.transform.SetParent(controller.mode.m_ObjectPool.transform);
            m_PasteItem.transform.eulerAngles = m_CopyGameObj.transform.eulerAngles;
            m_PasteItem.name = m_CopyGameObj.name;
            TransformCommand trsanformCommand1 = new TransformCommand(m_PasteItem.transform, m_PasteItem.transform.position, m_PasteItem.transform.localRotation, m_PasteItem.transform.localScale);
            trsanformCommand1.DestoryTras();
            controller.commandManager.AddCommand(trsanformCommand1);
            // The tag picks the person or item loader, which restores scale, rotation and, for
            // persons, pose data.
            if (m_CopyGameObj.tag == "Charactor")
            {
                PastePersonInfo(m_PasteItem, mCopyMan);
            }
            else
            {
                PasteItemInfo(m_PasteItem, mCopyMan);
            }
        }
    }

    /// <summary>
    ///锁定选中物体
    /// </summary>
    public void LockSelectItem()
    {
        // Locking marks each target not draggable, locked and selected.
        RightClickPanelHide();
        // Unlike copy, any non-empty selection, including a single object, is locked. The
        // right-click target is used only when nothing is selected.
        if (controller.allItemControl.CtrlSelectItems.Count != 0)
        {
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                // Objects without an ItemStatesControl in their children are skipped without
                // error.
                if (controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>())
                {
                    // GetComponentInChildren returns the first match, including one on the object
                    // itself, and only that component is changed.
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>().CanDrag = false;
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>().IsLock = true;
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>().IsSelect = true;
                }
            }
            return;
        }
        // Fallback for an empty selection: the right-click target is locked when it exists and has
        // an ItemStatesControl.
        if (RightClickPanelCtrl.mRightClickSelectItem && RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>())
        {
            RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>().CanDrag = false;
            RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>().IsLock = true;
            RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>().IsSelect = true;
        }
    }
    /// <summary>
    /// 解锁选中物体
    /// </summary>
    public void UnLockSelectItem()
    {
        // Unlocking restores dragging and clears the lock but leaves IsSelect unchanged.
        RightClickPanelHide();
        // Any non-empty selection takes priority over the right-click target, matching
        // LockSelectItem.
        if (controller.allItemControl.CtrlSelectItems.Count != 0)
        {
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                if (controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>())
                {
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>().IsLock = false;
                    controller.allItemControl.CtrlSelectItems[i].GetComponentInChildren<ItemStatesControl>().CanDrag = true;
                }
            }

            return;
        }

        // The right-click target is unlocked only when nothing is selected and the target has an
        // ItemStatesControl.
        if (RightClickPanelCtrl.mRightClickSelectItem && RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>())
        {
            RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>().IsLock = false;
            RightClickPanelCtrl.mRightClickSelectItem.GetComponentInChildren<ItemStatesControl>().CanDrag = true;
        }
    }
    /// <summary>
    /// 绑定选中物体
    /// </summary>
    public void BindingSelectItem()
    {
        // Binding records a command for the selection, removes any groups that already hold a
        // selected object, and then builds one new group keyed by the first selected object.
        RightClickPanelHide();
        // BindIsExist is set to false before the selection count is checked, so it is reset even
        // when fewer than two objects are selected.
        PublicAttribute.BindIsExist = false;
        // At least two selected objects are needed to form a group. Otherwise only the menu and
        // the flag above change.
        if (controller.allItemControl.CtrlSelectItems.Count > 1)
        {
            Debug.Log("绑定选中 添加绑定命令");
            // The bind command is built from the selection and added to the command manager before
            // bindDic is changed.
            TransformCommand transformCommand = new TransformCommand();
            transformCommand.TransformBangDingCommand(controller.allItemControl.CtrlSelectItems);
            controller.commandManager.AddCommand(transformCommand);
            PublicAttribute.IsBangDing = true;
            List<GameObject> itemLst = new List<GameObject>();
            // Collects the key of every existing group that contains any selected object, once
            // each. For example, if B is in group X and C in group Y, both X and Y are collected.
            for (int j = 0; j < controller.allItemControl.CtrlSelectItems.Count; j++)
            {
                foreach (var item in bindDic)
                {
                    var value = item.Value;
                    if (value.Contains(controller.allItemControl.CtrlSelectItems[j]))
                    {
                        GameObject gameDic = item.Key;
                        if (!itemLst.Contains(gameDic))
                        {
                            itemLst.Add(gameDic);
                        }
                    }
                }
            }

            // Each collected group is removed whole, including members that were not selected, so
            // an object belongs to at most the one new group built below.
            if (itemLst.Count != 0)
            {
                foreach (var item in itemLst)
                {
                    if (bindDic.ContainsKey(item))
                    {
                        bindDic.Remove(item);
                    }
                }
            }

            // Every selected object, the first included, is added under the first selected
            // object's key. Selecting A, B and C produces bindDic[A] = [A, B, C].
            for (int i = 0; i < controller.allItemControl.CtrlSelectItems.Count; i++)
            {
                if (!bindDic.ContainsKey(controller.allItemControl.CtrlSelectItems[0]))
                {
                    bindDic.Add(controller.allItemControl.CtrlSelectItems[0], new List<GameObject>());
                }
                bindDic[controller.allItemControl.CtrlSelectItems[0]].Add(controller.allItemControl.CtrlSelectItems[i]);
            }

            // The separate NewMomentCtrlSelectItems list is emptied once the group is stored.
            controller.allItemControl.NewMomentCtrlSelectItems.Clear();
        }
    }
    /// <summary>
    /// 解绑绑定物体
    /// </summary>
    public void UnBindingSelectItem()
    {
        // Unbinding removes every group that holds any selected object, then resets the selection.
        RightClickPanelHide();
        // With fewer than two selected objects, no group is removed, but the selection is still
        // reset below.
        if (controller.allItemControl.CtrlSelectItems.Count > 1)
        {
            List<GameObject> itemLst = new List<GameObject>();
            for (int j = 0; j < controller.allItemControl.CtrlSelectItems.Count; j++)
            {
                // Each selected object is looked up in every group, and each matching group key is
                // collected once.
                foreach (var item in bindDic)
                {
                    var value = item.Value;
                    if (value.Contains(controller.allItemControl.CtrlSelectItems[j]))
                    {
                        GameObject gameDic = item.Key;
                        if (!itemLst.Contains(gameDic))
                        {
                            itemLst.Add(gameDic);
                        }
                    }
                }
            }

            // Whole groups are removed, so unselected members of those groups are unbound as well.
            if (itemLst.Count != 0)
            {
                foreach (var item in itemLst)
                {
                    if (bindDic.ContainsKey(item))
                    {
                        bindDic.Remove(item);
                    }
                }
            }
        }
        // Runs whether or not groups were removed, so this call always resets the selection.
        controller.allItemControl.ResetSelectItems();
    }

    #region 保存及加载物体信息
    /// <summary>
    /// 复制 人物信息
    /// </summary>
    /// <param name="PasteObj"></param>
    void PastePersonInfo(GameObject PasteObj, string jsonStr, bool usePos = false)
    {
        // A null target or an empty snapshot, as when nothing was saved, leaves the pasted object
        // untouched.
        if (PasteObj == null || string.IsNullOrEmpty(jsonStr))
        {
            return;
        }
        LoadPersonInfo(jsonStr, PasteObj, usePos);
    }
    /// <summary>
    /// 复制 资产信息
    /// </summary>
    /// <param name="PasteObj"></param>
    void PasteItemInfo(GameObject PasteObj, string jsonStr, bool usePos = false)
    {
        // The same guard as PastePersonInfo, before the transform-only loader runs.
        if (PasteObj == null || string.IsNullOrEmpty(jsonStr))
        {
            return;
        }
        LoadItemInfo(jsonStr, PasteObj, usePos);
    }

    /// <summary>
    /// Stores world position, local scale and world Euler angles as strings through
    /// ToolUtils.Vec2Str. LoadItemInfo reads them back under the same keys.
    /// </summary>
    string SaveItemInfo(GameObject CopyObj)
    {
        JsonData jsonItem = new JsonData();
        jsonItem["pos"] = ToolUtils.Vec2Str(CopyObj.transform.position);
        jsonItem["scale"] = ToolUtils.Vec2Str(CopyObj.transform.localScale);
        jsonItem["rotation"] = ToolUtils.Vec2Str(CopyObj.transform.eulerAngles);
        return jsonItem.ToJson();
    }

    /// <summary>
    /// Reapplies a snapshot made by SaveItemInfo. Each key is applied only if present, so a
    /// snapshot missing scale or rotation leaves those values as they are.
    /// </summary>
    void LoadItemInfo(string jsonStr, GameObject PasteObj, bool usePos)
    {
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("物体信息不能为空：" + jsonStr);
            return;
        }
        // JsonMapper.ToObject throws on text that is not valid JSON, and nothing here catches that
        // exception.
        JsonData jsonItem = JsonMapper.ToObject(jsonStr);
        // Position is applied only on request and moved 1 toward negative z. A saved pos of (3, 0,
        // 5) places the copy at (3, 0, 4).
        if (usePos && StringUtils.CheckContains(jsonItem, "pos"))
        {
            Vector3 vecPos = ToolUtils.Str2Vec(jsonItem["pos"].ToString());
            PasteObj.transform.position = vecPos + new Vector3(0, 0, -1);
        }
        if (StringUtils.CheckContains(jsonItem, "scale"))
        {
            // The saved local scale is applied as local scale, matching how it was read.
            PasteObj.transform.localScale = ToolUtils.Str2Vec(jsonItem["scale"].ToString());
        }
        if (StringUtils.CheckContains(jsonItem, "rotation"))
        {
            // The saved world Euler angles replace the rotation the paste methods copied from the
            // source.
            PasteObj.transform.eulerAngles = ToolUtils.Str2Vec(jsonItem["rotation"].ToString());
        }
    }

    /// <summary>
    /// Extends the item snapshot with the character's status, face, clothes and full-body IK data.
    /// The object must contain both a CharacterItem and an IKSolverFullBodyControl in its children.
    /// </summary>
    string SavePersonInfo(GameObject CopyObj)
    {
        var mCopyGamePerson = CopyObj.GetComponentInChildren<CharacterItem>();
        JsonData jsonData = new JsonData();
        jsonData["pos"] = ToolUtils.Vec2Str(CopyObj.transform.position);
        jsonData["scale"] = ToolUtils.Vec2Str(CopyObj.transform.localScale);
        jsonData["rotation"] = ToolUtils.Vec2Str(CopyObj.transform.eulerAngles);
        // The status and face values are stored as returned. LoadPersonInfo later parses them with
        // int.Parse.
        jsonData["action"] = mCopyGamePerson.GetStaus();
        jsonData["face"] = mCopyGamePerson.GetFace();
        jsonData["clothes"] = mCopyGamePerson.GetClothesJson();
        IKSolverFullBodyControl fullBody = CopyObj.GetComponentInChildren<IKSolverFullBodyControl>();
        // IK data is serialised through FullIKPreserve from the first IKSolverFullBodyControl
        // found, and the skeleton's enabled flag is stored next to it.
        jsonData["ikData"] = FullIKPreserve.SetFullIKJsonData(fullBody);
        jsonData["ikSkeleton"] = fullBody.Skeleton.enabled;
        return jsonData.ToJson();
    }


    /// <summary>
    /// 加载 人物信息
    /// </summary>
    /// <param name="PasteObj"></param>
    void LoadPersonInfo(string jsonStr, GameObject PasteObj, bool usePos)
    {
        // Rebuilds a character from a SavePersonInfo snapshot. Each key is applied only when
        // present, and the IK pose is restored after a short delay.
        if (string.IsNullOrEmpty(jsonStr))
        {
            Debug.Log("场景数据不能为空 " + jsonStr);
            return;
        }
        // The CharacterItem is looked up once and then receives the rotation, status, face and
        // clothes.
        JsonData Pdata = JsonMapper.ToObject(jsonStr);
        var mCopyGamePerson = PasteObj.GetComponentInChildren<CharacterItem>();
        // Optional position, shifted 1 toward negative z as in LoadItemInfo. The resulting vector
        // is also written to the error log.
        if (usePos && StringUtils.CheckContains(Pdata, "pos"))
        {
            Vector3 vecPos = ToolUtils.Str2Vec(Pdata["pos"].ToString());
            PasteObj.transform.position = vecPos + new Vector3(0, 0, -1);
            Debug.LogError(vecPos);
        }

        if (StringUtils.CheckContains(Pdata, "scale"))
        {
            PasteObj.transform.localScale = ToolUtils.Str2Vec(Pdata["scale"].ToString());
        }

        if (StringUtils.CheckContains(Pdata, "rotation"))
        {
            // Rotation is set on the CharacterItem's transform, not on PasteObj. It is the same
            // transform only when CharacterItem sits on PasteObj itself.
            mCopyGamePerson.transform.eulerAngles = ToolUtils.Str2Vec(Pdata["rotation"].ToString());
        }
        if (StringUtils.CheckContains(Pdata, "action"))
        {
            // int.Parse throws if the stored status is not an integer string, and that exception
            // is not caught here.
            mCopyGamePerson.SetStauts(int.Parse(Pdata["action"].ToString()));
        }
        if (StringUtils.CheckContains(Pdata, "face"))
        {
            mCopyGamePerson.SetFace(int.Parse(Pdata["face"].ToString()));
        }
        // Clothes are wrapped in two try blocks, and any exception is only logged. A clothes
        // failure therefore does not stop the IK restore below.
        try
        {
            if (StringUtils.CheckContains(Pdata, "clothes"))
            {
                try
                {
                    mCopyGamePerson.SetClothesJson(Pdata["clothes"].ToString());
                }
                catch (Exception error)
                {
                    Debug.Log("服装报空：" + error.ToString());
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("服装报空：" + e.ToString());
        }
        // IK is restored only when the key exists and its value is neither null nor an empty
        // string.
        if (StringUtils.CheckContains(Pdata, "ikData") && Pdata["ikData"] != null && Pdata["ikData"].ToString() != string.Empty)
        {

            // The IK component is fetched now and captured by the delayed action, along with the
            // snapshot data.
            IKSolverFullBodyControl fullBody = PasteObj.GetComponentInChildren<IKSolverFullBodyControl>();
            // The pose is applied 0.1 seconds later through ToolsCommon.DelayedTime, with false
            // passed as the last argument to SetFullIKBody.
            ToolsCommon.DelayedTime(0.1f, () =>
            {
                FullIKPreserve.SetFullIKBody(Pdata["ikData"].ToString(), fullBody, false);
            });
        }
    }
    #endregion
}
