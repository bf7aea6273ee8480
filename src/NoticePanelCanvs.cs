/*
 * Runs a tabbed notice window with four sections: update, new scene, video and letter. Awake finds
 * every button, panel, image and text by fixed child paths and fills the parallel Panels and
 * buttons lists; if a path is missing, Awake throws a NullReferenceException. StartInt turns on
 * the shared mask and hands the UI targets to pointsMirror.GetApiList, whose callback chooses by
 * index which tab opens first. Tab clicks swap CurrentPanel and move the selection marker through
 * ShowBtnClick. The close and update buttons hide the window and clear the mask flag in both
 * PublicAttribute and controllerCommon.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVCS;
using UnityEngine.EventSystems;
using System;
using UnityEngine.Video;

/// <summary>
/// 消息公告
/// </summary>
public class NoticePanelCanvs : MonoBehaviour
{
    [HideInInspector]
    public Button btn_Update;
    [HideInInspector]
    public Button btn_NewScene;
    [HideInInspector]
    public Button btn_NewVideo;
    [HideInInspector]
    public Button btn_Letter;
    /// <summary>
    /// Filled in Awake in the same order as Panels, so one index selects both a tab button and its
    /// panel.
    /// </summary>
    [HideInInspector]
    public List<Button> buttons;

    [HideInInspector]
    public GameObject UpdatePanel;
    [HideInInspector]
    public GameObject NewScenePanel;
    [HideInInspector]
    public GameObject NewVideoPanel;
    [HideInInspector]
    public GameObject LetterPanel;
    [HideInInspector]
    public List<GameObject> Panels;

    [HideInInspector]
    public Image UpdateImage;
    [HideInInspector]
    public Image imageOne;
    [HideInInspector]
    public Image imageTwo;
    [HideInInspector]
    public Image imageThree;
    [HideInInspector]
    public Image imageFour;
    [HideInInspector]
    public Image imageFive;
    [HideInInspector]
    public Image imageSix;

    /// <summary>
    /// Holds the Image of every direct child of the new-scene Content, in hierarchy order, not only
    /// the six named image fields.
    /// </summary>
    [HideInInspector]
    public List<Image> images;

    [HideInInspector]
    public Text NewSceneText;

    [HideInInspector]
    public VideoPlayer videoPlayer;
    [HideInInspector]
    public AudioSource audioSource;
    [HideInInspector]
    public Button btn_PlayVideo;
    [HideInInspector]
    public Button btn_PauseVideo;

    [HideInInspector]
    public Text LetterText;

    /// <summary>
    /// The panel that is currently visible, or null before any tab is chosen; each tab handler
    /// hides it before showing its own panel.
    /// </summary>
    [HideInInspector]
    public GameObject CurrentPanel;
    [HideInInspector]
    public Button btn_Close;

    [HideInInspector]
    public Text NewSceneVersions;
    [HideInInspector]
    public Text LetterVersions;

    [HideInInspector]
    public Button NewSceneBtn;
    [HideInInspector]
    public Button LetterBtn;
    public Button UpdateBtn;

    private void Awake()
    {
        btn_Update = transform.Find("ButtonList/Btn_Update").GetComponent<Button>();
        btn_NewScene = transform.Find("ButtonList/Btn_NewScene").GetComponent<Button>();
        btn_NewVideo = transform.Find("ButtonList/Btn_NewVideo").GetComponent<Button>();
        btn_Letter = transform.Find("ButtonList/Btn_Letter").GetComponent<Button>();


        UpdatePanel = transform.Find("Panel/UpdatePanel").gameObject;
        NewScenePanel = transform.Find("Panel/NewScenePanel").gameObject;
        NewVideoPanel = transform.Find("Panel/NewVideoPanel").gameObject;
        LetterPanel = transform.Find("Panel/LetterPanel").gameObject;

        UpdateImage = UpdatePanel.transform.Find("Update").GetComponent<Image>();
        UpdateBtn = UpdatePanel.transform.Find("Button").GetComponent<Button>();

        imageOne = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageOne").GetComponent<Image>();
        imageTwo = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageTwo").GetComponent<Image>();
        imageThree = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageThree").GetComponent<Image>();
        imageFour = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageFour").GetComponent<Image>();
        imageFive = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageFive").GetComponent<Image>();
        imageSix = NewScenePanel.transform.Find("ScrollRect/ViewPort/Content/ImageSix").GetComponent<Image>();


        NewSceneText = NewScenePanel.transform.Find("TextPanel/Viewport/Content/Text").GetComponent<Text>();
        NewSceneVersions = NewScenePanel.transform.Find("Versions").GetComponent<Text>();
        NewSceneBtn = NewScenePanel.transform.Find("Button").GetComponent<Button>();

        LetterText = LetterPanel.transform.Find("TextPanel/Viewport/Content/Text").GetComponent<Text>();
        LetterVersions = LetterPanel.transform.Find("Versions").GetComponent<Text>();
        LetterBtn = LetterPanel.transform.Find("Button").GetComponent<Button>();

        // VideoPlayer and AudioSource must sit on the NewVideoPanel object itself, and the Play
        // and Pause buttons are its direct children.
        videoPlayer = NewVideoPanel.GetComponent<VideoPlayer>();
        audioSource = NewVideoPanel.GetComponent<AudioSource>();
        btn_PlayVideo = videoPlayer.transform.Find("Play").GetComponent<Button>();
        btn_PauseVideo = videoPlayer.transform.Find("Pause").GetComponent<Button>();

        btn_Close = transform.Find("Close").GetComponent<Button>();

        // Iterating a Transform visits its direct children; each one starts hidden here and is
        // added to images.
        foreach (var item in NewScenePanel.transform.Find("ScrollRect/ViewPort/Content"))
        {
            images.Add(((Transform)item).GetComponent<Image>());
            ((Transform)item).gameObject.SetActive(false);
        }

        // Panels and buttons are both in notice-type order: update, scene, video, letter.
        Panels.Add(UpdatePanel);
        Panels.Add(NewScenePanel);
        Panels.Add(NewVideoPanel);
        Panels.Add(LetterPanel);

        buttons.Add(btn_Update);
        buttons.Add(btn_NewScene);
        buttons.Add(btn_NewVideo);
        buttons.Add(btn_Letter);
    }
    void Start()
    {
        // Unlike the other tab handlers, this one updates the marker before it swaps panels; the
        // end result is the same.
        btn_Update.onClick.AddListener(() =>
        {
            ShowBtnClick(btn_Update);
            if (CurrentPanel != null)
            {
                CurrentPanel.SetActive(false);
            }
            CurrentPanel = UpdatePanel;
            CurrentPanel.gameObject.SetActive(true);
        });
        btn_NewScene.onClick.AddListener(() =>
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.SetActive(false);
            }
            CurrentPanel = NewScenePanel;
            CurrentPanel.gameObject.SetActive(true);
            ShowBtnClick(btn_NewScene);
        });
        btn_NewVideo.onClick.AddListener(() =>
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.SetActive(false);
            }
            CurrentPanel = NewVideoPanel;
            CurrentPanel.gameObject.SetActive(true);
            // Every time the video tab is opened, the Play button is shown again, whatever state
            // Pause was in.
            btn_PlayVideo.gameObject.SetActive(true);
            ShowBtnClick(btn_NewVideo);
        });
        btn_Letter.onClick.AddListener(() =>
        {
            if (CurrentPanel != null)
            {
                CurrentPanel.SetActive(false);
            }
            CurrentPanel = LetterPanel;
            CurrentPanel.gameObject.SetActive(true);
            ShowBtnClick(btn_Letter);
        });

        // Hides all panels and also the tab buttons themselves, then closes the whole window and
        // releases the mask.
        btn_Close.onClick.AddListener(() =>
        {
            foreach (var item in Panels)
            {
                item.SetActive(false);
            }

            foreach (var item in buttons)
            {
                item.gameObject.SetActive(false);
            }
            // PublicAttribute.SetMask and controllerCommon.SetMask are set together here, as in
            // StartInt, so that both stay in step.
            this.transform.gameObject.SetActive(false);
            PublicAttribute.SetMask = false;
            ControllerManager.Instance.controllerCommon.SetMask(false);
        });


        btn_PlayVideo.onClick.AddListener(() =>
        {
            // Before playing, the Image on the player object takes the material of its VideoImage
            // child; Pause does the same copy.
            videoPlayer.GetComponent<Image>().material = videoPlayer.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.Play();
            btn_PlayVideo.gameObject.SetActive(false);
            btn_PauseVideo.gameObject.SetActive(true);
        });
        btn_PauseVideo.onClick.AddListener(() =>
        {
            videoPlayer.GetComponent<Image>().material = videoPlayer.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.Pause();
            btn_PlayVideo.gameObject.SetActive(true);
            btn_PauseVideo.gameObject.SetActive(false);
        });


        // Both version labels use the same prefix plus PublicAttribute.userVersion, read once in
        // Start.
        NewSceneVersions.text = "版本号：V" + PublicAttribute.userVersion;
        LetterVersions.text = "版本号：V" + PublicAttribute.userVersion;


        // Leaves the notice window for the user info panel, with the operating type set to
        // Unsetectitem first. Panels and tab buttons are not hidden here, unlike the close button.
        UpdateBtn.onClick.AddListener(() =>
        {
            PublicAttribute.mOperatingType = EnumController.OperatingType.Unsetectitem;
            ControllerManager.Instance.tool.ShowUserInfoPanel();
            this.transform.gameObject.SetActive(false);
            PublicAttribute.SetMask = false;
            ControllerManager.Instance.controllerCommon.SetMask(false);
        });
    }

    /// <summary>
    /// Entry point for opening the notices. The mask is turned on before the list request, so it
    /// covers the screen while the data is loaded.
    /// </summary>
    public void StartInt()
    {
        PublicAttribute.SetMask = true;
        ControllerManager.Instance.controllerCommon.SetMask(true);
        // GetApiList receives the tab buttons and content targets to fill, plus a callback that
        // takes the index of the tab to open.
        ControllerManager.Instance.pointsMirror.GetApiList(buttons, UpdateImage, images, NewSceneText, videoPlayer, LetterText, value =>
        {
            // The index follows the Panels order; for example, value 2 opens NewVideoPanel and
            // marks btn_NewVideo, and any value of 4 or more opens nothing.
            if (value < Panels.Count)
            {
                // The callback does not hide an earlier CurrentPanel; it only shows the chosen
                // panel and records it.
                Panels[value].gameObject.SetActive(true);
                CurrentPanel = Panels[value];
                ShowBtnClick(buttons[value]);
            }
        });
    }

    /// <summary>
    /// Moves the selection marker: every tab button needs a child named Image, because all of them
    /// are hidden before the clicked one is shown.
    /// </summary>
    private void ShowBtnClick(Button ClickBtn)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].transform.Find("Image").gameObject.SetActive(false);
        }
        // Setting IsShowLine to false stops SceneBtnEnter from hiding this button's marker when
        // the pointer leaves it.
        if (ClickBtn.gameObject.GetComponent<SceneBtnEnter>())
        {
            ClickBtn.GetComponent<SceneBtnEnter>().IsShowLine = false;
        }
        ClickBtn.transform.Find("Image").gameObject.SetActive(true);
    }

    void Update()
    {
    }

}
