/*
 * Drives a light-intensity test panel. Awake caches the panel's rows, sliders and texts and zeroes
 * the sliders, and Start wires the close button and the slider listeners. ShowLightPanel takes the
 * lights under the controller's current light, syncs each slider to its light's intensity and
 * hides rows that have no light. Moving a slider writes the new intensity to its light and
 * refreshes all value texts. UpdateLightPanel repeats this sync only while the panel is visible.
 */
using UnityEngine;
using DG.Tweening;
using MVCS;
using UnityEngine.UI;
public class TestCanvas : MonoBehaviour {
    ControllerManager controller;
    GameObject lightPanel;

    [HideInInspector]
    public Button btnRootClose;

    //右下角测试UI
    GameObject goMainLight;
    GameObject goViceLight;
    GameObject goFillLight;
    Slider sliderMainLight;
    Slider sliderViceLight;
    Slider sliderFillLight;
    Text textMainLight;
    Text textViceLight;
    Text textFillLight;
    Light[] lights;
    GameObject CurrentLight { get; set; }

    [HideInInspector]
    public Light MainLight;
    [HideInInspector]
    public Light ViceLight;
    [HideInInspector]
    public Light FillLight;
    bool isInitLight;



    void Awake()
    {
        InitAwake();
        controller = ControllerManager.Instance;
    }

    void Start()
    {
        Init();
    }
    /// <summary>
    /// 初始化绑定UI
    /// </summary>
    void InitAwake()
    {
        //测试右下角UI
        //******************lightPanel绑定UI
        lightPanel = transform.Find("Test_LightPanel").gameObject;
        btnRootClose = lightPanel.transform.Find("btnClose").GetComponent<Button>();
        goMainLight = lightPanel.transform.Find("Main").gameObject;
        goViceLight = lightPanel.transform.Find("Vice").gameObject;
        goFillLight = lightPanel.transform.Find("Fill").gameObject;
        sliderMainLight = lightPanel.transform.Find("Main/Slider").GetComponent<Slider>();
        sliderViceLight = lightPanel.transform.Find("Vice/Slider").GetComponent<Slider>();
        sliderFillLight = lightPanel.transform.Find("Fill/Slider").GetComponent<Slider>();
        textMainLight = lightPanel.transform.Find("Main/Value").GetComponent<Text>();
        textViceLight = lightPanel.transform.Find("Vice/Value").GetComponent<Text>();
        textFillLight = lightPanel.transform.Find("Fill/Value").GetComponent<Text>();
        //初始化滑动条Value
        InitSliderValue();
    }
    /// <summary>
    /// 初始化方法
    /// </summary>
    void Init()
    {
        btnRootClose.gameObject.SetActive(true);
        // Closing only hides the panel. UpdateLightPanel then does nothing until ShowLightPanel
        // opens it again.
        btnRootClose.onClick.AddListener(() => { lightPanel.SetActive(false); });

        sliderMainLight.onValueChanged.AddListener((value) => { MainLight.intensity = value; UpdateSliderText(); });
        sliderViceLight.onValueChanged.AddListener((value) => { ViceLight.intensity = value; UpdateSliderText(); });
        sliderFillLight.onValueChanged.AddListener((value) => { FillLight.intensity = value; UpdateSliderText(); });
    }
    #region 公共方法区域
    /// <summary>
    /// 显示lightPanel面板
    /// 每次打开面板时进行初始化面板
    /// </summary>
    public void ShowLightPanel()
    {
        isInitLight = InitLightness();
        if (!isInitLight)
        {
            // Without a main light, the panel is not opened and its active state stays as it was.
            return;
        }
        lightPanel.SetActive(true);
        if (sliderMainLight && MainLight)
        {
            // Assigning a different value fires onValueChanged, which writes the same intensity
            // back and refreshes the texts. The UpdateSliderText call at the end covers sliders
            // whose value did not change.
            sliderMainLight.value = MainLight.intensity;
            goMainLight.SetActive(true);
        }
        else
        {
            goMainLight.SetActive(false);
        }
        if (sliderViceLight && ViceLight)
        {
            sliderViceLight.value = ViceLight.intensity;
            goViceLight.SetActive(true);
        }
        else
        {
            goViceLight.SetActive(false);
        }
        if (sliderFillLight && FillLight)
        {
            sliderFillLight.value = FillLight.intensity;
            goFillLight.SetActive(true);
        }
        else
        {
            goFillLight.SetActive(false);
        }
        UpdateSliderText();
    }
    /// <summary>
    /// 更新
    /// </summary>
    public void UpdateLightPanel()
    {
        // Checking activeSelf keeps this refresh from opening a panel the user has closed.
        if (lightPanel.activeSelf)
        {
            ShowLightPanel();
        }
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 初始化动态滑动条的值
    /// </summary>
    void InitSliderValue()
    {
        if (sliderMainLight)
        {
            sliderMainLight.value = 0;
        }

        if (sliderViceLight)
        {
            sliderViceLight.value = 0;

        }

        if (sliderFillLight)
        {
            sliderFillLight.value = 0;
        }
    }
    /// <summary>
    /// 更新滑动条的旁边的文本
    /// </summary>
    void UpdateSliderText()
    {
        if (textMainLight && sliderMainLight)
        {
            // The "0.00" format keeps two decimals, so an intensity of 1.5 shows as "1.50".
            textMainLight.text = sliderMainLight.value.ToString("0.00");
        }
        if (textViceLight && sliderViceLight)
        {
            textViceLight.text = sliderViceLight.value.ToString("0.00");
        }
        if (textFillLight && sliderFillLight)
        {
            textFillLight.text = sliderFillLight.value.ToString("0.00");

        }
    }

    bool InitLightness()
    {
        // The current light object comes from the controller's lights. GetComponentsInChildren
        // includes that object itself and its active descendants, in hierarchy order.
        CurrentLight = ControllerManager.Instance.lights.currentLight;
        lights = CurrentLight.GetComponentsInChildren<Light>();
        for (int i = 0; i < lights.Length; i++)
        {
            // The array position picks the role: 0 is main, 1 is vice and 2 is fill. With four
            // lights, the fourth is ignored; with two, only main and vice are assigned here.
            switch (i)
            {
                case 0:
                    MainLight = lights[i];
                    break;
                case 1:
                    ViceLight = lights[i];
                    break;
                case 2:
                    FillLight = lights[i];
                    break;
                default:
                    break;
            }
        }
        // Only a main light is required to open the panel. Missing vice or fill lights just hide
        // their rows in ShowLightPanel.
        if (!MainLight)
        {
            return false;
        }
        return true;
    }
    #endregion
}
