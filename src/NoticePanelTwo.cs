/*
 * Builds a tabbed notice window from a list fetched through controller.pointsMirror.GetApiList.
 * Each entry gets a tab button under ButtonList and a content panel under Panel, and its type
 * picks the panel: update, new scene, video or letter. Awake finds the children and loads the
 * prefabs, Start wires the Close button, and StartInt raises the shared mask and then starts the
 * fetch. Each tab's listener hides the panel held in CurrentPanel, shows its own panel, stores it
 * as current and calls ShowBtnClick to move the highlight. Once the list is built, the first tab
 * is clicked in code so one panel is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;

public class NoticePanelTwo : MonoBehaviour
{
    //左侧列表
    public Transform panelParent;
    /// <summary>
    /// Parent for the tab buttons; Awake replaces any Inspector value with the child named
    /// ButtonList.
    /// </summary>
    public Transform buttonParents;
    //预制体
    GameObject btnNotice;
    /// <summary>
    /// Controller singleton used here to clone prefabs, fetch the notice list and load images.
    /// </summary>
    MVCS.ControllerManager controller;
    /// <summary>
    /// Prefabs for the panel types, loaded from Resources/Prefabs/NoticePanel in Awake and cloned
    /// once for each matching notice.
    /// </summary>
    GameObject newScenePanel;
    GameObject LetterPanel;
    GameObject NewVideoPanel;
    GameObject UpdatePanel;

    public Button btn_Close;

    //列表容器
    public List<Button> buttons;
    /// <summary>
    /// Every content panel created, in list order. Notices of an unknown type add a button but no
    /// panel, so indexes here can differ from those in buttons.
    /// </summary>
    public List<GameObject> Panels;
    /// <summary>
    /// The panel now shown. It is null until the first tab is clicked, and each tab listener hides
    /// it before showing its own panel.
    /// </summary>
    public GameObject CurrentPanel;
    //是否获取通知
    bool isGet = false;
    /// <summary>
    /// Awake runs before Start, so btn_Close is found here before Start adds its listener. The
    /// children Close, ButtonList and Panel must exist, or Find returns null and later calls throw.
    /// </summary>
    void Awake()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        buttonParents = transform.Find("ButtonList");
        panelParent = transform.Find("Panel");
        btnNotice = Resources.Load("Prefabs/NoticePanel/Btn_Notice") as GameObject;
        newScenePanel = Resources.Load("Prefabs/NoticePanel/NewScenePanel") as GameObject;
        LetterPanel = Resources.Load("Prefabs/NoticePanel/LetterPanel") as GameObject;
        NewVideoPanel = Resources.Load("Prefabs/NoticePanel/NewVideoPanel") as GameObject;
        UpdatePanel = Resources.Load("Prefabs/NoticePanel/UpdatePanel") as GameObject;
        btn_Close = transform.Find("Close").GetComponent<Button>();
    }
    void Start()
    {
        // Closing clears the mask flag in PublicAttribute and on controllerCommon, which undoes
        // what StartInt set, then hides this window. The built tabs and panels stay for the next
        // opening.
        btn_Close.onClick.AddListener(() =>
        {
            PublicAttribute.SetMask = false;
            MVCS.Singleton<MVCS.ControllerManager>.Instance.controllerCommon.SetMask(false);
            transform.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Entry point for showing the notices. It raises the mask in both places first and then
    /// fetches; after a list has arrived, isGet skips the fetch, so later calls only set the mask
    /// again.
    /// </summary>
    public void StartInt()
    {
        PublicAttribute.SetMask = true;
        MVCS.Singleton<MVCS.ControllerManager>.Instance.controllerCommon.SetMask(true);
        GetNotices();
    }
    // Update is called once per frame
    void Update()
    {

    }
    public void GetNotices()
    {
        // isGet is set inside the callback, so once a list has arrived the tabs and panels are
        // never rebuilt or refreshed.
        if (isGet)
        {
            return;
        }
        // GetApiList passes the list to this callback. Each element supplies title, type, content,
        // video and img0 to img5.
        controller.pointsMirror.GetApiList((data) =>
        {
            isGet = true;
            for (int i = 0; i < data.Count; i++)
            {
                // btn and each panel variable are declared inside the loop body, so every listener
                // below captures its own copies. The for variable i is a single shared variable,
                // so a listener that read data[i] would see i after the loop ends.
                Button btn = controller.NewInstantiate(btnNotice).GetComponent<Button>();
                // SetParent keeps the world transform by default, which can rescale the clone, so
                // the local scale is set back to 1 right after.
                btn.transform.SetParent(this.buttonParents);
                btn.transform.localScale = new Vector3(1, 1, 1);
                btn.transform.Find("Text").GetComponent<Text>().text = data[i].title;

                // Type 0 is update, 1 is new scene, 2 is video and 3 is letter. Any other value
                // still gets a titled tab button, but no panel and no click listener, so clicking
                // that tab does nothing.
                switch (data[i].type)
                {
                    case 0:
                        var updatePanel = controller.NewInstantiate(UpdatePanel);
                        updatePanel.transform.SetParent(panelParent);
                        updatePanel.transform.localScale = new Vector3(1, 1, 1);

                        // Zero offsets put the panel's edges on its anchors, so with stretched
                        // anchors it fills panelParent. The other three cases do the same.
                        updatePanel.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        updatePanel.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);

                        //绑定跳转回更新面板
                        updatePanel.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // The update panel's own button leaves the notices for the user info
                            // panel and clears the mask the same way Close does.
                            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
                            MVCS.Singleton<MVCS.ControllerManager>.Instance.tool.ShowUserInfoPanel();
                            this.transform.gameObject.SetActive(false);
                            PublicAttribute.SetMask = false;
                            MVCS.Singleton<MVCS.ControllerManager>.Instance.controllerCommon.SetMask(false);
                        });
                        // A null or empty img0 leaves the Update image as the prefab has it;
                        // otherwise the image loader fills it from that value.
                        if (data[i].img0 == null || data[i].img0.Equals(""))
                        {
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img0, updatePanel.transform.Find("Update").GetComponent<Image>(), null);
                        }
                        // Hides the previously current panel (skipped on the first click, while
                        // CurrentPanel is null), makes this panel current and visible, and moves
                        // the highlight.
                        btn.onClick.AddListener(() =>
                        {
                            if (CurrentPanel != null)
                            {
                                CurrentPanel.SetActive(false);
                            }
                            CurrentPanel = updatePanel;
                            updatePanel.SetActive(true);
                            ShowBtnClick(btn);
                        });
                        Panels.Add(updatePanel);
                        break;
                    case 1:
                        var newScene = controller.NewInstantiate(newScenePanel);
                        newScene.transform.SetParent(panelParent);
                        newScene.transform.localScale = new Vector3(1, 1, 1);

                        newScene.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        newScene.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                        // The six image slots map in order, img0 to ImageOne through img5 to
                        // ImageSix. A null or empty value hides that slot's GameObject instead of
                        // loading it.
                        if (data[i].img0 == null || data[i].img0.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageOne").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img0, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageOne").GetComponent<Image>(), null);
                        }
                        if (data[i].img1 == null || data[i].img1.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageTwo").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img1, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageTwo").GetComponent<Image>(), null);
                        }
                        if (data[i].img2 == null || data[i].img2.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageThree").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img2, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageThree").GetComponent<Image>(), null);
                        }
                        if (data[i].img3 == null || data[i].img3.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageFour").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img3, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageFour").GetComponent<Image>(), null);
                        }

                        if (data[i].img4 == null || data[i].img4.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageFive").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img4, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageFive").GetComponent<Image>(), null);
                        }

                        if (data[i].img5 == null || data[i].img5.Equals(""))
                        {
                            newScene.transform.Find("ScrollRect/ViewPort/Content/ImageSix").GetComponent<Image>().gameObject.SetActive(false);
                        }
                        else
                        {
                            controller.imageLoader.LoadImage(data[i].img5, newScene.transform.Find("ScrollRect/ViewPort/Content/ImageSix").GetComponent<Image>(), null);
                        }
                        newScene.transform.Find("TextPanel/Viewport/Content/Text").GetComponent<Text>().text = data[i].content;
                        // The version label is "V" followed by PublicAttribute.userVersion, so a
                        // userVersion of 2.1 shows V2.1.
                        newScene.transform.Find("Versions").GetComponent<Text>().text = "V" + PublicAttribute.userVersion;
                        btn.onClick.AddListener(() =>
                        {
                            if (CurrentPanel != null)
                            {
                                CurrentPanel.SetActive(false);
                            }
                            CurrentPanel = newScene;
                            // Each time the tab opens, the text's local y is reset to -480 while x
                            // and z are kept, so (10, 35, 0) becomes (10, -480, 0).
                            newScene.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition =
                            new Vector3(newScene.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition.x, -480, newScene.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition.z);
                            newScene.SetActive(true);
                            ShowBtnClick(btn);
                        });
                        Panels.Add(newScene);
                        break;
                    case 2://视频
                        var newVideoPanel = controller.NewInstantiate(NewVideoPanel);
                        newVideoPanel.transform.SetParent(panelParent);
                        newVideoPanel.transform.localScale = new Vector3(1, 1, 1);

                        newVideoPanel.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        newVideoPanel.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                        // The notice's video value becomes the player's url, and Pause is called
                        // once at build time below.
                        newVideoPanel.GetComponent<VideoPlayer>().url = data[i].video;
                        // Play starts the player, copies the VideoImage child's material onto the
                        // panel's own Image and swaps the Play button for Pause. The Pause
                        // listener does the reverse but leaves the material as it is.
                        newVideoPanel.transform.Find("Play").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            newVideoPanel.GetComponent<VideoPlayer>().Play();
                            newVideoPanel.GetComponent<Image>().material = newVideoPanel.transform.Find("VideoImage").GetComponent<Image>().material;
                            newVideoPanel.transform.Find("Play").gameObject.SetActive(false);
                            newVideoPanel.transform.Find("Pause").gameObject.SetActive(true);
                        });
                        newVideoPanel.transform.Find("Pause").GetComponent<Button>().onClick.AddListener(() =>
                        {
                            newVideoPanel.GetComponent<VideoPlayer>().Pause();
                            newVideoPanel.transform.Find("Play").gameObject.SetActive(true);
                            newVideoPanel.transform.Find("Pause").gameObject.SetActive(false);
                        });
                        newVideoPanel.GetComponent<VideoPlayer>().Pause();
                        // Opening this tab always shows Play and hides Pause, whatever state the
                        // two buttons were left in.
                        btn.onClick.AddListener(() =>
                        {
                            if (CurrentPanel != null)
                            {
                                CurrentPanel.SetActive(false);
                            }
                            CurrentPanel = newVideoPanel;
                            newVideoPanel.SetActive(true);
                            newVideoPanel.transform.Find("Play").gameObject.SetActive(true);
                            newVideoPanel.transform.Find("Pause").gameObject.SetActive(false);
                            ShowBtnClick(btn);
                        });
                        Panels.Add(newVideoPanel);
                        break;
                    case 3:
                        var letterPanel = controller.NewInstantiate(LetterPanel);
                        letterPanel.transform.SetParent(panelParent);
                        letterPanel.transform.localScale = new Vector3(1, 1, 1);

                        letterPanel.transform.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
                        letterPanel.transform.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
                        letterPanel.transform.Find("TextPanel/Viewport/Content/Text").GetComponent<Text>().text = data[i].content;
                        letterPanel.transform.Find("Versions").GetComponent<Text>().text = "V" + PublicAttribute.userVersion;
                        btn.onClick.AddListener(() =>
                        {
                            if (CurrentPanel != null)
                            {
                                CurrentPanel.SetActive(false);
                            }
                            // Works like the new-scene tab, but resets the text's local y to -500,
                            // and does so before CurrentPanel is changed.
                            letterPanel.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition =
                            new Vector3(letterPanel.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition.x, -500, letterPanel.transform.Find("TextPanel/Viewport/Content/Text").transform.localPosition.z);
                            CurrentPanel = letterPanel;
                            letterPanel.SetActive(true);
                            ShowBtnClick(btn);
                        });
                        Panels.Add(letterPanel);
                        break;
                }
                // Every notice adds a button, whatever its type, so buttons grows by data.Count.
                buttons.Add(btn);
            }
            // Opens the first tab by default, when there is one.
            if (buttons.Count > 0)
            {
                // Invoking onClick runs the first tab's listener as a user click would. If the
                // first notice has an unknown type, no panel opens.
                buttons[0].onClick.Invoke();
            }
        });
    }

    /// <summary>
    /// Every button in buttons must have a child named Image. All of them are hidden, then only
    /// ClickBtn's is shown, so exactly one tab looks selected.
    /// </summary>
    private void ShowBtnClick(Button ClickBtn)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].transform.Find("Image").gameObject.SetActive(false);
        }
        // If the clicked button also carries a SceneBtnEnter, its IsShowLine is switched off.
        if (ClickBtn.gameObject.GetComponent<SceneBtnEnter>())
        {
            ClickBtn.GetComponent<SceneBtnEnter>().IsShowLine = false;
        }
        ClickBtn.transform.Find("Image").gameObject.SetActive(true);
    }
}
