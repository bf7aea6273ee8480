/*
 * Right-clicking a scene item toggles a shared context panel. Opening it reads the scene id from
 * the parent's name, collects that scene's pictures into beanList and rebinds the panel's Delete
 * and Rename buttons to this item. Delete opens a hint window; its first callback marks the
 * collected pictures deleted, closes the weight gaps they leave, deletes the scene and reloads a
 * scene. Start must have found the panel and buttons before any click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MVCS;
using System;

public class TreeSceneRightButton : MonoBehaviour, IPointerClickHandler
{
    public GameObject RightPanel;              
    public ControllerManager controller;       
    public int id;                           

    public Button btn_Delete;                   
    public Button btn_ResetName;                

    List<DB_SigPictrureBean> beanList = new List<DB_SigPictrureBean>();

    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Right)       
        {
            if(RightPanel.gameObject.activeSelf)                //如果面板已经显示，就隐藏
            {
                GameObjectExpansion.Hide(RightPanel.gameObject);
            }
            else
            {
                // The id is the segment after the first underscore of the parent's name; int.Parse
                // throws if it is not an integer, so "ItemPrefab1(Clone)" is skipped.
                if (this.gameObject.transform.parent.name != "ItemPrefab1(Clone)")
                {
                    this.show(int.Parse(this.gameObject.transform.parent.name.Split('_')[1]), this.transform.position);
                }
            }
        }
    }
    public void show(int value,Vector3 pos)
    {
        // Panel and buttons are shared by every item, so old listeners are cleared; otherwise one
        // click would also run deletes for items opened earlier.
        btn_Delete.onClick.RemoveAllListeners();
        btn_ResetName.onClick.RemoveAllListeners();
        id = value;
        RightPanel.transform.position = pos + new Vector3(50, -30, 0);
        GameObjectExpansion.Show(RightPanel.gameObject);
        // Fills beanList for this scene when the panel opens, not when Delete is pressed.
        Delete(id);
        //按键删除场景
        btn_Delete.onClick.AddListener(() =>
        {
            // Only the first of the three callbacks does work; the other two are empty.
            controller.view.hintCanvas.HintWindo(true,() =>
            {
                Test();
                controller.mode.LoadProjectDataById(Constant.CURRENT_PROJECTID, scenebeanlist =>
                {
                    for (int i = 0; i < scenebeanlist.Count; i++)
                    {
                        if (id == scenebeanlist[i].sceneId)
                        {
                            // When the current scene is deleted, the next one becomes current if
                            // it was first, else the previous one. Example: scenes A, B, C;
                            // deleting current A selects B, deleting current C selects B. If it
                            // was the only scene, nothing is loaded and CURRENT_SCENEID is
                            // unchanged.
                            if (id == Constant.CURRENT_SCENEID)
                            {
                                controller.mode.DeleteScene(id);
                                controller.controllerCommon.OnRecycle();
                                if (i == 0 && scenebeanlist.Count > 1)
                                {
                                    Constant.CURRENT_SCENEID = scenebeanlist[i + 1].sceneId;
                                    controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, scenebeanlist[i + 1].sceneId, controller.controllerCommon.LoadLastSnapshot);
                                }
                                else if (i > 0)
                                {
                                    Constant.CURRENT_SCENEID = scenebeanlist[i - 1].sceneId;
                                    controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, scenebeanlist[i - 1].sceneId, controller.controllerCommon.LoadLastSnapshot);
                                }
                            }
                            else
                            {
                                controller.mode.DeleteScene(id);
                                controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID, controller.controllerCommon.LoadSnapshotPic);
                            }
                        }
                    }
                });
                GameObjectExpansion.Hide(RightPanel.gameObject);
            }, 
            () =>
            {

            }, 
            () =>
            {

            }, "删除此场景，会导致此场景下的所有镜头讯息及故事板的镜头讯息都会被删除。");

           
            // The panel is hidden as soon as the hint window opens, whatever is chosen.
            GameObjectExpansion.Hide(RightPanel.gameObject);
        });
        //重命名场景
        btn_ResetName.onClick.AddListener(() =>
        {
            ResetName();
        });
    }
    /// <summary>
    /// Only gathers the scene's live pictures; nothing is removed here.
    /// </summary>
    void Delete(int id)
    {
        beanList.Clear();
        controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, id, (dblist) =>
        {
            for (int i = 0; i < dblist.Count; i++)
            {
                // Entries with status SceneSave (10) or Delete (0) are skipped. 0 is the status Test writes for a
                // removed entry.
                if (dblist[i].status == (int)EnumController.StoryStatus.SceneSave || dblist[i].status == (int)EnumController.StoryStatus.Delete) continue;
                beanList.Add(dblist[i]);
            }

        });
    }
    void Test()
    {
        for (int i = 0; i < beanList.Count; i++)
        {
            var id = beanList[i].id;
            var pic_bean = controller.mode.SelectSigPictureFromID(id);
            // Each live picture heavier than the removed one drops by one, keeping weights
            // contiguous. Example: weights 1 to 5, removing 3 turns 4 into 3 and 5 into 4.
            int DelectItemWeight = pic_bean.weight;
            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (list) =>
            {
                for (int j = 0; j < list.Count; j++)
                {
                    if (list[j].status == (int)EnumController.StoryStatus.SceneSave || list[j].status == (int)EnumController.StoryStatus.Delete) continue;
                    if (list[j].weight > DelectItemWeight)
                    {
                        int ItemWeight = list[j].weight - 1;
                        controller.mode.UpdateSigPictureWeight(list[j].id, ItemWeight);
                    }
                }
                controller.mode.UpdateSigPictureStatus(id, (int)EnumController.StoryStatus.Delete);
            });

        }
    }
    private void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
        // Find returns null when a path is missing, so a renamed child makes these lines throw.
        RightPanel = controller.view.projectPanel.transform.Find("RightPanel").gameObject;
        btn_Delete = RightPanel.transform.Find("Btn_Delete").GetComponent<Button>();
        btn_ResetName = RightPanel.transform.Find("Btn_ResetName").GetComponent<Button>();
    }
    //重命名
    public void ResetName()
    {
        // Shows the item's InputField prefilled with its current label and focuses it; the mask
        // flag is set as well.
        InputField secName = this.gameObject.transform.parent.Find("Icon/InputField").GetComponent<InputField>();
        GameObjectExpansion.Show(secName.gameObject);
        secName.text = this.gameObject.transform.parent.Find("Icon/Text").GetComponent<Text>().text;
        secName.ActivateInputField();
        PublicAttribute.SetMask = true;
    }

    void Update()
    {
    }
}
