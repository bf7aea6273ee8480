/*
 * Sets up a preset panel with seven buttons. Each calls
 * controller.leftPanelControl.foucsConversion with a fixed index and passes along one slider, two
 * input fields and two more sliders from the left tool panel. Sure only closes, while Cancel and
 * Escape first pass leftPanelControl.currentFoucsIndex back to foucsConversion and then close.
 * Closing clears the shared mask, and disabling the object resets the page type to ThreeD.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class PresetPanel : MonoBehaviour
{
    public MVCS.ControllerManager controller;

    Button btn_24;
    Button btn_30;
    Button btn_50;
    Button btn_70;
    Button btn_24_70;
    Button btn_85;
    Button btn_135;

    Button btn_Sure;
    Button btn_Cancel;

    InputField textRotate;
    Slider sliderRotate;
    InputField textSpeed;
    Slider sliderSpeed;
    Slider slider;

    public Transform leftPanel;

    public List<Button> buttons;

    /// <summary>
    /// Takes the controller singleton and its left panel. Start's Find calls need leftPanel, so
    /// this must run first.
    /// </summary>
    void Awake()
    {
        controller = MVCS.Singleton<MVCS.ControllerManager>.Instance;
        leftPanel = controller.view.leftPanel.transform;
    }

    void Start()
    {
        // These five controls come from the left panel, not from this object, and the same five
        // are passed to every foucsConversion call.
        slider = leftPanel.Find("LeftToolPanel/CameraTool/Focus/Slider_Speed").GetComponent<Slider>();
        textRotate = leftPanel.Find("LeftToolPanel/CameraTool/CameraSpeed/Focus/InputField").GetComponent<InputField>();
        sliderRotate = leftPanel.Find("LeftToolPanel/CameraTool/CameraSpeed/Slider_Speed").GetComponent<Slider>();
        textSpeed = leftPanel.Find("LeftToolPanel/CameraTool/Speed/Focus/InputField").GetComponent<InputField>();
        sliderSpeed = leftPanel.Find("LeftToolPanel/CameraTool/Speed/Slider_Speed").GetComponent<Slider>();

        btn_Sure = transform.Find("Btn_Sure").GetComponent<Button>();
        btn_Cancel = transform.Find("Btn_Cancel").GetComponent<Button>();

        btn_Sure.onClick.AddListener(ClosePanel);
        btn_Cancel.onClick.AddListener(() => {
            controller.leftPanelControl.foucsConversion(controller.leftPanelControl.currentFoucsIndex, slider, textRotate, sliderRotate, textSpeed, sliderSpeed);
            ClosePanel();
        });

        // Escape behaves like Cancel while the panel is shown.
        Observable.EveryUpdate().Where(_ => gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape)).Subscribe(_ =>
        {
            controller.leftPanelControl.foucsConversion(controller.leftPanelControl.currentFoucsIndex, slider, textRotate, sliderRotate, textSpeed, sliderSpeed);
            ClosePanel();
        });

        initViews();
    }
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
        // Runs whenever the object becomes disabled, resetting the shared page type to ThreeD.
        PublicAttribute.mPageType = EnumController.PageType.ThreeD;
        this.gameObject.SetActive(false);
    }
    void initViews()
    {
        // Each preset child must carry a SigleClickButton; otherwise GetComponent returns null and
        // its AddListener below throws.
        btn_24 = transform.Find("Btn_24").GetComponent<SigleClickButton>();
        btn_30 = transform.Find("Btn_30").GetComponent<SigleClickButton>();
        btn_50 = transform.Find("Btn_50").GetComponent<SigleClickButton>();
        btn_70 = transform.Find("Btn_70").GetComponent<SigleClickButton>();
        btn_85 = transform.Find("Btn_85").GetComponent<SigleClickButton>();
        btn_135 = transform.Find("Btn_135").GetComponent<SigleClickButton>();
        btn_24_70 = transform.Find("Btn_24-70").GetComponent<SigleClickButton>();
        // The fixed indexes are 24 → 0, 30 → 1, 50 → 2, 70 → 3, 24-70 → 4, 85 → 5 and 135 → 6.
        btn_24.onClick.AddListener(() => { controller.leftPanelControl.foucsConversion(0, slider, textRotate, sliderRotate, textSpeed, sliderSpeed); });
        btn_30.onClick.AddListener(() => { controller.leftPanelControl.foucsConversion(1, slider, textRotate, sliderRotate, textSpeed, sliderSpeed); });
        btn_50.onClick.AddListener(() => { controller.leftPanelControl.foucsConversion(2, slider, textRotate, sliderRotate, textSpeed, sliderSpeed); });
        btn_70.onClick.AddListener(() => { controller.leftPanelControl.foucsConversion(3, slider, textRotate, sliderRotate, textSpeed, sliderSpeed); });
        btn_24_70.onClick.AddListener(() =>
        {
            //btn_24_70
            controller.leftPanelControl.foucsConversion(4, slider, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_85.onClick.AddListener(() =>
        {
            //btn_85
            controller.leftPanelControl.foucsConversion(5, slider, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        btn_135.onClick.AddListener(() =>
        {
            //btn_135
            controller.leftPanelControl.foucsConversion(6, slider, textRotate, sliderRotate, textSpeed, sliderSpeed);
        });
        // The list order differs from the index order. Among these seven additions, the fifth is
        // Btn_85 (index 5) and the last is Btn_24-70 (index 4).
        buttons.Add(btn_24);
        buttons.Add(btn_30);
        buttons.Add(btn_50);
        buttons.Add(btn_70);
        buttons.Add(btn_85);
        buttons.Add(btn_135);
        buttons.Add(btn_24_70);
    }
    /// <summary>
    /// Sure, Cancel and Escape all close through here. It clears the mask on controllerCommon and
    /// in PublicAttribute, then calls Hide on the object.
    /// </summary>
    public void ClosePanel()
    {
        controller.controllerCommon.SetMask(false);
        PublicAttribute.SetMask = false;
        gameObject.Hide();
    }
}
