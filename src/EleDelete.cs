/*
 * Each frame, a left click hides the first child of the story board's selected element unless it
 * is the current UI selection, and Delete removes the selected UI object according to its tag.
 * element.EleEdiotrMark pairs GameObjects, and both removal paths drop an entry together with the
 * objects on either side of it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class EleDelete : MonoBehaviour
{
    private MVCS.ControllerManager controller;

    // Use this for initialization
    void Start()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
    }
    // Update is called once per frame
    void Update()
    {
        //鼠标左键按下
        if (Input.GetMouseButtonDown(0))
        {
            GameObject go = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            // Skipped when nothing is selected on the story board; clicking the selected element
            // itself keeps its first child visible.
            if (MVCS.Singleton<MVCS.ControllerManager>.Instance.view.storyBoardPanel.m_SelectEle != null && go != MVCS.Singleton<MVCS.ControllerManager>.Instance.view.storyBoardPanel.m_SelectEle)
            {
                MVCS.Singleton<MVCS.ControllerManager>.Instance.view.storyBoardPanel.m_SelectEle.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        //键盘Del按键功能，摧毁物体同时把字典对应的摧毁
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            GameObject hitBtn = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
            Delete(hitBtn);
        }
    }
    void Delete(GameObject hitBtn) {
        if (hitBtn == null)
        {
            return;
        }
        // Tags pick the target: EleEditor destroys the object and its paired entry, SpriteObj
        // passes the great-grandparent and DeleteAltasLine the parent to RightClickDelete; other
        // tags do nothing.
        if (hitBtn.tag == "EleEditor")
        {
            //摧毁元素工厂的元素，同时移除字典的键值对
            if (element.EleEdiotrMark.ContainsKey(hitBtn))
            {
                GameObject destroyEle = element.EleEdiotrMark[hitBtn];
                element.EleEdiotrMark.Remove(hitBtn);
                Destroy(destroyEle);
            };
            Destroy(hitBtn);
        }
        else if (hitBtn.tag == "SpriteObj")
        {//删除图集进度条
            controller.storyBoardCommon.RightClickDelete(hitBtn.transform.parent.parent.parent.gameObject);
        }
        else if (hitBtn.tag == "DeleteAltasLine")
        {
            //删除图集画面
            controller.storyBoardCommon.RightClickDelete(hitBtn.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// For each child of hitBtn, finds entries whose value is that child and destroys both key and
    /// value. Keys are removed after the loops, since removing from the dictionary inside its own
    /// foreach would throw; Destroy takes effect only at the end of the frame.
    /// </summary>
    public static void CommonRemoveEle(GameObject hitBtn)
    {
        if (hitBtn.transform.childCount != 0)
        {
            List<GameObject> eleDeKey = new List<GameObject>();
            eleDeKey.Clear();
            foreach (Transform child in hitBtn.transform)
            {
                foreach (KeyValuePair<GameObject, GameObject> eleDe in element.EleEdiotrMark)
                {
                    if (eleDe.Value.Equals(child.gameObject))
                    {
                        GameObject destroyKey = eleDe.Key;
                        GameObject destroyleEle = element.EleEdiotrMark[eleDe.Key];
                        eleDeKey.Add(eleDe.Key);
                        Destroy(destroyKey);
                        Destroy(destroyleEle);
                    }
                }
            }
            foreach (GameObject key in eleDeKey)
            {
                element.EleEdiotrMark.Remove(key);
            }
            Debug.Log(element.EleEdiotrMark.Count);
        }
    }
}
