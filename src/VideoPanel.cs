/*
 * Runs a tutorial video panel. Each topic button loads a numbered .mp4 path from controller.video
 * into the VideoPlayer and leaves it paused; play/pause buttons, a seek slider, time texts and a
 * volume slider control playback. Awake resolves every child widget by path and collects the
 * active ButtonList children into Buttons, which ShowBtnClick uses to move the selection
 * highlight. Enabling the panel turns on the shared mask and pauses playback. Close and Sure stop
 * playback, save the toggle into PlayerPrefs and hide the panel, while Min hides it and shows a
 * bottom-toolbar button instead. Update keeps the slider and time texts in step while isPause is
 * set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using MVCS;
using UnityEngine.EventSystems;

public class VideoPanel : MonoBehaviour
{
    #region 视频页面
    public ControllerManager controller;
    public VideoPlayer videoPlayer;
    AudioSource audioSource;
    /// <summary>
    /// Holds only the children of ButtonList that are active when Awake runs; the highlight resets
    /// in ShowBtnClick and in the close handlers walk this list.
    /// </summary>
    public List<Transform> Buttons = new List<Transform>();//按钮
    public GameObject VideoPlayerPanel;
    public Button CloseBtn;
    public Button SureBtn;
    public Button MinBtn;
    public Toggle notShowToggle;

    public Transform ButtonList;
    public Button btn_Charactor;
    public Button btn_ProjectManager;
    public Button btn_Camera;
    public Button btn_CameraOn;
    public Button btn_Asset;
    public Button btn_CharactorAsset;
    public Button btn_Action;
    public Button btn_CharactorHome;
    public Button btn_Scene;
    public Button btn_Custom;
    public Button btn_StoryPanel;
    public Button btn_Focus;
    public Button btn_Recycle;
    public Button btn_ProjectWind;
    public Button btn_Export;
    public Button btn_ShortcutKey;


    public Slider timeSlider;
    public Button btn_Pause;
    public Button btn_PauseCenter;
    /// <summary>
    /// When true, Update copies playback progress into timeSlider. It is cleared while the slider
    /// is pressed, so a drag is not overwritten, and by the pause buttons when they pause.
    /// </summary>
    public bool isPause = true;
    EventTrigger eventTrigger;


    public Text currentTime;
    public Text maxTime;
    public Image pause;

    #region 声音调控
    Slider SoundSlider;

    #endregion
    #endregion

    private void Awake()
    {
        // Set in Awake rather than Start because OnEnable, which runs right after Awake, already
        // calls controller.controllerCommon.
        controller = ControllerManager.Instance;
        #region 视频面板
        // The VideoPlayer and AudioSource are expected on this same GameObject; every handler
        // below relies on them.
        videoPlayer = this.GetComponent<VideoPlayer>();
        audioSource = this.GetComponent<AudioSource>();
        VideoPlayerPanel = transform.Find("VideoPlayerPanel").gameObject;
        timeSlider = transform.Find("VideoPlayerPanel/Slider").GetComponent<Slider>();
        btn_Pause = transform.Find("VideoPlayerPanel/Btn_Pause").GetComponent<Button>();
        btn_PauseCenter = transform.Find("VideoPlayerPanel/Pause").GetComponent<Button>();
        currentTime = transform.Find("VideoPlayerPanel/TimeCount/CurrentTime").GetComponent<Text>();
        maxTime = transform.Find("VideoPlayerPanel/TimeCount/MaxTime").GetComponent<Text>();
        // The slider must already carry an EventTrigger; Start appends pointer-down and pointer-up
        // entries to its triggers list.
        eventTrigger = timeSlider.GetComponent<EventTrigger>();
        #region
        SoundSlider = transform.Find("VideoPlayerPanel/AudioManager/SoundSlider").GetComponent<Slider>();

        #endregion
        #endregion
        ButtonList = transform.Find("ButtonList");
        btn_Charactor = transform.Find("ButtonList/Btn_Charactor").GetComponent<Button>();
        btn_ProjectManager = transform.Find("ButtonList/Btn_ProjectManager").GetComponent<Button>();
        btn_Camera = transform.Find("ButtonList/Btn_Camera").GetComponent<Button>();
        btn_CameraOn = transform.Find("ButtonList/Btn_CameraOn").GetComponent<Button>();
        btn_Asset = transform.Find("ButtonList/Btn_Asset").GetComponent<Button>();
        btn_CharactorAsset = transform.Find("ButtonList/Btn_CharactorAsset").GetComponent<Button>();
        btn_Action = transform.Find("ButtonList/Btn_Action").GetComponent<Button>();
        btn_CharactorHome = transform.Find("ButtonList/Btn_CharactorHome").GetComponent<Button>();
        btn_Scene = transform.Find("ButtonList/Btn_Scene").GetComponent<Button>();
        btn_Custom = transform.Find("ButtonList/Btn_Custom").GetComponent<Button>();
        btn_StoryPanel = transform.Find("ButtonList/Btn_StoryPanel").GetComponent<Button>();
        btn_Focus = transform.Find("ButtonList/Btn_Focus").GetComponent<Button>();
        btn_Recycle = transform.Find("ButtonList/Btn_Recycle").GetComponent<Button>();
        btn_ProjectWind = transform.Find("ButtonList/Btn_ProjectWind").GetComponent<Button>();
        btn_Export = transform.Find("ButtonList/Btn_Export").GetComponent<Button>();
        btn_ShortcutKey = transform.Find("ButtonList/Btn_ShortcutKey").GetComponent<Button>();
        CloseBtn = transform.Find("Close").GetComponent<Button>();
        SureBtn = transform.Find("Sure").GetComponent<Button>();
        MinBtn = transform.Find("Min").GetComponent<Button>();
        notShowToggle = transform.Find("NotShowToggle").GetComponent<Toggle>();
        // The toggle is reset to off here, so the stored Video preference reflects only what is
        // ticked before Close or Sure.
        notShowToggle.isOn = false;
        // Inactive children are skipped, so hidden topics are left out of every highlight reset.
        foreach (Transform item in ButtonList)
        {
            if (item.gameObject.activeSelf)
            {
                Buttons.Add(item);
            }
        }
    }
    private void Start()
    {
        // Each topic handler runs the same steps in order. It clears the time texts and slider,
        // switches the panel image to the VideoImage material, and sets the clip path. It then
        // pauses, shows the paused icons and highlights its own button.
        btn_Camera.onClick.AddListener(() =>//三种相机
        {
            Restore();
            // The panel image material doubles as a state flag: the pause buttons compare it with
            // BackImage's material to tell whether any clip has been chosen yet.
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("1", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_Camera);
        });
        btn_CameraOn.onClick.AddListener(() =>
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("2", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_CameraOn);
        });
        btn_Focus.onClick.AddListener(() =>
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("3", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_Focus);
        });
        btn_Charactor.onClick.AddListener(() =>//角色制作
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("4", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_Charactor);
        });
        btn_Action.onClick.AddListener(() =>//动作制作
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("5", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_Action);
        });
        btn_CharactorHome.onClick.AddListener(() =>//角色之家
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("6", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_CharactorHome);
        });
        btn_ProjectManager.onClick.AddListener(() =>//项目管理
        {
            Restore();
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("7", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_ProjectManager);
        });
        btn_StoryPanel.onClick.AddListener(() =>//分镜
        {
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
            videoPlayer.url = controller.video.GetFilePath("8", ".mp4");
            videoPlayer.Pause();
            ShowPause(true);
            ShowBtnClick(btn_StoryPanel);
        });
        // The other eight topics load clips 9 to 16, in the order their buttons are declared.
        Button[] topics = { btn_Asset, btn_CharactorAsset, btn_Scene, btn_Custom, btn_Recycle, btn_ProjectWind, btn_Export, btn_ShortcutKey };
        for (int n = 0; n < topics.Length; n++)
        {
            // The button and clip name are copied into per-iteration locals because n is one
            // variable shared by the whole loop. If the lambda captured n directly, every handler
            // would read 8 after the loop and load clip 17. With the copies, n = 0 gives "9" for
            // btn_Asset and n = 7 gives "16" for btn_ShortcutKey.
            Button topic = topics[n];
            string clip = (n + 9).ToString();
            topic.onClick.AddListener(() =>
            {
                Restore();
                VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
                videoPlayer.url = controller.video.GetFilePath(clip, ".mp4");
                videoPlayer.Pause();
                ShowPause(true);
                ShowBtnClick(topic);
            });
        }
        #region 关闭|停止
        // Clears the mask through both PublicAttribute and controllerCommon. Resetting the image
        // to BackImage's material makes the next open start with no clip chosen. It then saves 10
        // under Video when the toggle is on and 0 otherwise, stops playback, hides the panel and
        // the toolbar VideoButton, and clears every highlight.
        CloseBtn.onClick.AddListener(() =>
        {
            Restore();
            PublicAttribute.SetMask = false;
            controller.controllerCommon.SetMask(false);
            VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("BackImage").GetComponent<Image>().material;
            if (notShowToggle.isOn) PlayerPrefs.SetInt("Video", 10);
            if (!notShowToggle.isOn) PlayerPrefs.SetInt("Video", 0);
            videoPlayer.Stop();
            this.gameObject.SetActive(false);
            controller.view.bottomToolBar.transform.Find("VideoButton").gameObject.SetActive(false);
            for (int i = 0; i < this.Buttons.Count; i++)
            {
                this.Buttons[i].transform.Find("Image").gameObject.SetActive(false);
            }
        });
        #endregion
        #region 关闭不点击下次|停止
        // Same steps as Close; only the order of hiding the toolbar button and deactivating the
        // panel differs.
        SureBtn.onClick.AddListener(() =>
           {
               Restore();
               PublicAttribute.SetMask = false;
               controller.controllerCommon.SetMask(false);
               VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("BackImage").GetComponent<Image>().material;
               if (notShowToggle.isOn) PlayerPrefs.SetInt("Video", 10);
               if (!notShowToggle.isOn) PlayerPrefs.SetInt("Video", 0);
               videoPlayer.Stop();
               controller.view.bottomToolBar.transform.Find("VideoButton").gameObject.SetActive(false);
               this.gameObject.SetActive(false);
               for (int i = 0; i < this.Buttons.Count; i++)
               {
                   this.Buttons[i].transform.Find("Image").gameObject.SetActive(false);
               }
           });
        #endregion
        #region 最小化图标
        // Minimising keeps the loaded clip, material and highlight, and does not stop the player.
        // If the panel is enabled again, the same clip is still loaded and OnEnable pauses it.
        MinBtn.onClick.AddListener(() =>
        {
            PublicAttribute.SetMask = false;
            controller.controllerCommon.SetMask(false);
            controller.view.bottomToolBar.transform.Find("VideoButton").gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        });
        #endregion
        #region 声音调控
        // The slider starts at the AudioSource's current volume and then writes each change
        // straight back to it.
        SoundSlider.value = audioSource.volume;
        SoundSlider.onValueChanged.AddListener((value) =>
        {
            audioSource.volume = value;
        });
        #endregion
        #region Slider点击事件
        timeSlider.onValueChanged.AddListener((value) =>
        {
        });

        // Pressing the slider clears isPause so Update stops moving the handle while the user
        // drags.
        EventTrigger.Entry m_OnMouseDown = new EventTrigger.Entry();
        m_OnMouseDown.eventID = EventTriggerType.PointerDown;
        m_OnMouseDown.callback.AddListener((data) =>
        {
            isPause = false;
        });
        eventTrigger.triggers.Add(m_OnMouseDown);

        EventTrigger.Entry m_OnMouseUp = new EventTrigger.Entry();
        m_OnMouseUp.eventID = EventTriggerType.PointerUp;
        // On release, the slider value is sent as the seek position. Update starts reading the
        // player's progress into the slider again only after 0.5 seconds.
        m_OnMouseUp.callback.AddListener((date) =>
        {
            controller.video.SetVideoProgression(videoPlayer, timeSlider.value);
            ToolsCommon.DelayedTime(0.5f, () =>
            {
                isPause = true;
            });
        });
        eventTrigger.triggers.Add(m_OnMouseUp);
        #endregion
        #region 暂停
        btn_Pause.onClick.AddListener(() =>
        {
            // If no clip has been chosen yet, clip 1 is loaded exactly as btn_Camera would load
            // it. The toggle below then starts it, because the player is not playing after Pause.
            if (VideoPlayerPanel.GetComponent<Image>().material == VideoPlayerPanel.transform.Find("BackImage").GetComponent<Image>().material)
            {
                Restore();
                VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
                videoPlayer.url = controller.video.GetFilePath("1", ".mp4");
                videoPlayer.Pause();
                ShowPause(true);
                ShowBtnClick(btn_Camera);
            }
            // Toggles playback. Pausing clears isPause so the slider stops following; playing sets
            // it again so the slider tracks progress.
            if (videoPlayer.isPlaying)
            {
                isPause = false;
                videoPlayer.Pause();
                ShowPause(true);
            }
            else
            {
                isPause = true;
                videoPlayer.Play();
                ShowPause(false);
            }
        });
        // Behaves like btn_Pause, for the large centre button that ShowPause makes visible only
        // while paused.
        btn_PauseCenter.onClick.AddListener(() =>
        {
            if (VideoPlayerPanel.GetComponent<Image>().material == VideoPlayerPanel.transform.Find("BackImage").GetComponent<Image>().material)
            {
                Restore();
                VideoPlayerPanel.GetComponent<Image>().material = VideoPlayerPanel.transform.Find("VideoImage").GetComponent<Image>().material;
                videoPlayer.url = controller.video.GetFilePath("1", ".mp4");
                videoPlayer.Pause();
                ShowPause(true);
                ShowBtnClick(btn_Camera);
            }
            if (videoPlayer.isPlaying)
            {
                isPause = false;
                videoPlayer.Pause();
                ShowPause(true);
            }
            else
            {
                isPause = true;
                videoPlayer.Play();
                ShowPause(false);
            }
        });
        #endregion

    }

    /// <summary>
    /// With paused true, the centre button and btn_Pause's PlayImage are shown and PauseImage is
    /// hidden; with false it is the other way round.
    /// </summary>
    private void ShowPause(bool paused)
    {
        btn_PauseCenter.gameObject.SetActive(paused);
        btn_Pause.transform.Find("PauseImage").gameObject.SetActive(!paused);
        btn_Pause.transform.Find("PlayImage").gameObject.SetActive(paused);
    }
    /// <summary>
    /// Turns off the Image highlight on every collected button, then turns it on for the clicked
    /// one. If that button has a SceneBtnEnter component, its IsShowLine is cleared as well.
    /// </summary>
    private void ShowBtnClick(Button ClickBtn)
    {
        for (int i = 0; i < Buttons.Count; i++)
        {
            Buttons[i].transform.Find("Image").gameObject.SetActive(false);
        }
        if(ClickBtn.gameObject.GetComponent<SceneBtnEnter>())
        {
            ClickBtn.GetComponent<SceneBtnEnter>().IsShowLine = false;
        }
        ClickBtn.transform.Find("Image").gameObject.SetActive(true);
    }

    private void Update()
    {
        if (isPause)
        {
            // The slider follows GetVideoProgressionPercent only while isPause is set, so a
            // press-and-drag is left alone.
            timeSlider.value = controller.video.GetVideoProgressionPercent(videoPlayer);
        }
        // Time texts refresh and the icons switch to the playing state only while the player is
        // playing; the paused state is set by the button handlers and OnEnable.
        if (videoPlayer.isPlaying)
        {
            currentTime.text = controller.video.GetVideoTime(videoPlayer);
            maxTime.text = controller.video.GetVideoTimeCount(videoPlayer);
            ShowPause(false);
        }
    }
    /// <summary>
    /// Resets the displayed times to 00:00 and the slider to 0 without touching the player. The
    /// texts are found by path relative to VideoPlayerPanel, which leads to the same objects as
    /// currentTime and maxTime.
    /// </summary>
    public void Restore()
    {
        VideoPlayerPanel.transform.Find("TimeCount/CurrentTime").GetComponent<Text>().text = "00:00";
        VideoPlayerPanel.transform.Find("TimeCount/MaxTime").GetComponent<Text>().text = "00:00";
        timeSlider.value = 0;
    }
    /// <summary>
    /// Each time the panel becomes active, the mask goes on and playback is paused with the paused
    /// icons shown, so reopening after Min does not resume on its own.
    /// </summary>
    private void OnEnable()
    {
        PublicAttribute.SetMask = true;
        controller.controllerCommon.SetMask(true);
        ShowPause(true);
        videoPlayer.Pause();
    }

}
