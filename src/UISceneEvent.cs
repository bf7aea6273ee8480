/*
 * Sends a DoubleClikeButton's clicks to two settable callbacks: callback1 for single clicks and
 * callback for double clicks. A single click with callback1 set marks both the ready panel's and
 * the new panel's scene buttons to show their line, hides their Image child and turns their name
 * text white, then calls callback1. Without callback1, both buttons are set not to show the line.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;

public class UISceneEvent: MonoBehaviour
{
    public System.Action callback { get; set; }
    public System.Action callback1 { get; set; }
    void Start()
    {
        DoubleClikeButton doubleClikeButton = GetComponent<DoubleClikeButton>();

        doubleClikeButton.OnSigleClick.AddListener(() => {
            Debug.Log("SingleClick");
            if (callback1 != null) {
                Debug.Log("单击时间");
                // The styling runs before callback1, so callback1 can change it afterwards.
                Singleton<ControllerManager>.Instance.view.readyPanel.Btn_NewScene.GetComponent<SceneItemEnterShow>().IsShowLine=true;
                Singleton<ControllerManager>.Instance.view.readyPanel.Btn_NewScene.transform.Find("Image").gameObject.SetActive(false);
                Singleton<ControllerManager>.Instance.view.readyPanel.Btn_NewScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
                Singleton<ControllerManager>.Instance.view.newPanel.AddScene.GetComponent<SceneItemEnterShow>().IsShowLine = true;
                Singleton<ControllerManager>.Instance.view.newPanel.AddScene.transform.Find("Image").gameObject.SetActive(false);
                Singleton<ControllerManager>.Instance.view.newPanel.AddScene.transform.Find("Txt_Name").GetComponent<Text>().color = Color.white;
                callback1();
            }else
            {
                Singleton<ControllerManager>.Instance.view.readyPanel.Btn_NewScene.GetComponent<SceneItemEnterShow>().IsShowLine = false;
                Singleton<ControllerManager>.Instance.view.newPanel.AddScene.GetComponent<SceneItemEnterShow>().IsShowLine = false;
            }
        });
        doubleClikeButton.OnDoubleClick.AddListener(() => {
            // A double click does nothing while callback is null.
            if (callback != null)
            {
                callback();
            }
        });
    }
}
