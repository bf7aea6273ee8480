/*
 * On right click, shows the left panel's shared delete button beside a scene item, and when the
 * hint window's first callback runs, deletes that scene through the controller's model. The item's
 * GameObject name is parsed as the scene id. If the deleted scene is the current one, the scene is
 * recycled and a neighbouring scene is loaded and made current; otherwise the current scene is
 * reloaded. show also gathers the scene's shot beans, so that Test can lower the weights of later
 * shots and mark each gathered bean as deleted.
 */
using MVCS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SceneRightButtonClick : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Every instance finds the same Button by path, and both Start and show replace the listeners
    /// added to it from code, so the most recent setup is the one that runs.
    /// </summary>
    private Button delectBtnClick;
    private ControllerManager controller;
    /// <summary>
    /// Scene id of the item last right-clicked; -1 until show sets it.
    /// </summary>
    private int id = -1;
    private List<int> weightList = new List<int>();
    /// <summary>
    /// Shot beans of the right-clicked scene, filled by Delete and read by Test.
    /// </summary>
    private List<DB_SigPictrureBean> beanList = new List<DB_SigPictrureBean>();

    private void Awake()
    {
        // Set in Awake so that Start can already reach the view through it.
        controller = Singleton<ControllerManager>.Instance;

    }

    private void Start()
    {
        delectBtnClick = controller.view.leftPanel.transform.Find("Btn_Delete").GetComponent<Button>();
        delectBtnClick.onClick.RemoveAllListeners();
        // This listener deletes the scene without the weight update that show's listener runs
        // through Test.
        delectBtnClick.onClick.AddListener(() =>
        {
            controller.view.hintCanvas.HintWindo(true, () =>
            {
                controller.mode.LoadProjectDataById(Constant.CURRENT_PROJECTID, (scenebeanlist) =>
                {
                    // Walks the project's scenes to find the one matching id; its position i
                    // decides which neighbour is loaded.
                    for (int i = 0; i < scenebeanlist.Count; i++)
                    {
                        if (id == scenebeanlist[i].sceneId && id ==Constant.CURRENT_SCENEID)
                        {
                            controller.mode.DeleteScene(id);
                            controller.controllerCommon.OnRecycle();
                            // Example: deleting the current scene 5 from [5, 8, 9] at i = 0 makes
                            // 8 current, and deleting 9 at i = 2 also makes 8 current. If it is
                            // the only scene, none is loaded.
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
                        else if (id == scenebeanlist[i].sceneId)
                        {
                            controller.mode.DeleteScene(id);
                            controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID, controller.controllerCommon.LoadSnapshotPic);
                        }
                    }
                });
                delectBtnClick.gameObject.Hide();
            }, () => { }, () => { }, "删除此场景，会导致此场景下的所有镜头讯息及故事板的镜头讯息都会被删除。");
            delectBtnClick.gameObject.Hide();
        });
        // The button starts hidden and appears only through show.
        delectBtnClick.gameObject.Hide();
    }

    private void LateUpdate()
    {
        // Any left-button release hides the button, so it only stays visible until the next click.
        // This runs after the event system's Update, so a click on the button itself is handled first.
        if (Input.GetMouseButtonUp(0))
        {
            if (delectBtnClick.gameObject.activeSelf)
            {
                delectBtnClick.gameObject.Hide();
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Right click toggles: a visible button is hidden, otherwise the button is shown at this
        // item.
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (delectBtnClick.gameObject.activeSelf)
            {
                delectBtnClick.gameObject.Hide();
            }
            else
            {
                // The GameObject name must parse as an int, or int.Parse throws a FormatException.
                show(int.Parse(gameObject.name), transform.position);
            }
        }
    }


    public void show(int value, Vector3 pos)
    {
        // Clearing first stops the listener from Start, or from an earlier show, from firing as
        // well.
        delectBtnClick.onClick.RemoveAllListeners();
        id = value;
        // Places the button 20 units along x and 5 along y from the item's position.
        delectBtnClick.transform.position = pos + new Vector3(20, 5f, 0);
        delectBtnClick.gameObject.Show();
        // Requests the scene's shot beans now, before the click that leads to Test.
        Delete(id);
        delectBtnClick.onClick.AddListener(() =>
        {
            controller.view.hintCanvas.HintWindo(true, () =>
            {
                // Test runs before the scene is deleted and uses beanList as Delete filled it.
                Test();
                //删除场景，删除此场景下的所有镜头讯息
                controller.mode.LoadProjectDataById(Constant.CURRENT_PROJECTID, scenebeanlist =>
                {
                    for (int i = 0; i < scenebeanlist.Count; i++)
                    {
                        if (id == scenebeanlist[i].sceneId&&id ==Constant.CURRENT_SCENEID)
                        {
                            controller.mode.DeleteScene(id);
                            controller.controllerCommon.OnRecycle();
                            if (i == 0 && scenebeanlist.Count > 1)
                            {
                                Constant.CURRENT_SCENEID = scenebeanlist[i + 1].sceneId;
                                controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, scenebeanlist[i + 1].sceneId, controller.controllerCommon.LoadLastSnapshot);
                            }
                            else if(i>0)
                            {
                                Constant.CURRENT_SCENEID = scenebeanlist[i - 1].sceneId;
                                controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, scenebeanlist[i - 1].sceneId, controller.controllerCommon.LoadLastSnapshot);
                            }
                        }
                        else if (id == scenebeanlist[i].sceneId)
                        {
                            controller.mode.DeleteScene(id);
                            controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, Constant.CURRENT_SCENEID, controller.controllerCommon.LoadSnapshotPic);
                        }
                    }
                });
                delectBtnClick.gameObject.Hide();
            }, () => { }, () => { }, "删除此场景，会导致此场景下的所有镜头讯息及故事板的镜头讯息都会被删除。");
            delectBtnClick.gameObject.Hide();
        });
    }


    private void Delete(int id)
    {
        // Beans from a previous item are dropped; beans with status SceneSave or Delete are
        // skipped.
        beanList.Clear();
        controller.mode.LoadSceneData(Constant.CURRENT_PROJECTID, id, (list) =>
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].status == (int)EnumController.StoryStatus.SceneSave || list[i].status == (int)EnumController.StoryStatus.Delete)
                {
                    continue;
                }
                beanList.Add(list[i]);
            }
        });
    }

    /// <summary>
    /// For each gathered bean, looks up its stored weight, lowers by one the weight of every
    /// project bean heavier than it (skipping SceneSave and Delete), then sets the gathered bean's
    /// status to Delete. For example, removing weight 3 turns weights 4 and 5 into 3 and 4.
    /// </summary>
    private void Test()
    {
        for (int i = 0; i < beanList.Count; i++)
        {
            // This long id is the bean's own id and hides the int field id inside the loop.
            long id = beanList[i].id;
            DB_SigPictrureBean bean = controller.mode.SelectSigPictureFromID(id);
            int DelectItemWeight = bean.weight;


            controller.mode.GetPictrureBean(Constant.CURRENT_PROJECTID, (list) =>
              {
                  for (int n = 0; n < list.Count; n++)
                  {
                      if(list[n].status == (int)EnumController.StoryStatus.SceneSave || list[n].status == (int)EnumController.StoryStatus.Delete)
                      {
                          continue;
                      }
                      if (list[n].weight > DelectItemWeight)
                      {
                          int weight = list[n].weight - 1;
                          controller.mode.UpdateSigPictureWeight(list[n].id, weight);
                      }
                 
                  }
                  controller.mode.UpdateSigPictureStatus(id, (int)EnumController.StoryStatus.Delete);
              });

        }
    }
}
