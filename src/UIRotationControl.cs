/*
 * Finds, when the object wakes, the joint-rotation sliders and reset buttons under this object by
 * fixed child paths, and stores them in public fields so other components can read slider values
 * or attach listeners. The panel for each body part is a direct child holding its X/Y/Z sliders
 * and a reset button. The leg and knee panels serve both sides through L/R name suffixes. Nothing
 * here reads a value or adds a listener, and Start and Update do nothing. The lookups run in
 * Awake, so other components can use the fields from their own Start onward.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRotationControl : MonoBehaviour
{
    // 控制头
    [HideInInspector]
    [Header("头")]
    public Slider headX;
    [HideInInspector]
    public Slider headY;
    [HideInInspector]
    public Slider headZ;
    [HideInInspector]
    public Button headButton;

    // 控制腰
    [HideInInspector]
    [Header("腰")]
    public Slider waistX;
    [HideInInspector]
    public Slider waistY;
    [HideInInspector]
    public Slider waistZ;
    [HideInInspector]
    public Button waistButton;

    // 控制左肩膀与胳膊
    [HideInInspector]
    [Header("左肩膀")]
    public Slider lShoulderX;
    [HideInInspector]
    public Slider lShoulderY;
    [HideInInspector]
    public Slider lShoulderZ;
    [HideInInspector]
    public Button lShoulderButton;
    /// <summary>
    /// The elbow has a single slider and no reset button of its own; it lives on the shoulder panel
    /// next to the shoulder sliders.
    /// </summary>
    [Header("左手肘")]
    [HideInInspector]
    public Slider lElbowY;

    // 控制右肩膀与胳膊
    [HideInInspector]
    [Header("右肩膀")]
    public Slider rShoulderX;
    [HideInInspector]
    public Slider rShoulderY;
    [HideInInspector]
    public Slider rShoulderZ;
    [HideInInspector]
    public Button rShoulderButton;
    [Header("右手肘")]
    [HideInInspector]
    public Slider rElbowY;

    //控制左腕
    [HideInInspector]
    [Header("左手")]
    public Slider lHandX;
    /// <summary>
    /// Each wrist has X, Z and an R slider but no Y slider, plus five finger sliders that share the
    /// hand panel's reset button.
    /// </summary>
    [HideInInspector]
    public Slider lHandZ;
    [HideInInspector]
    public Slider lHandR;
    [HideInInspector]
    public Slider lFinger1;
    [HideInInspector]
    public Slider lFinger2;
    [HideInInspector]
    public Slider lFinger3;
    [HideInInspector]
    public Slider lFinger4;
    [HideInInspector]
    public Slider lFinger5;
    [HideInInspector]
    public Button lHandButton;

    //控制右腕
    [HideInInspector]
    [Header("右手")]
    public Slider rHandX;
    [HideInInspector]
    public Slider rHandZ;
    [HideInInspector]
    public Slider rHandR;
    [HideInInspector]
    public Slider rFinger1;
    [HideInInspector]
    public Slider rFinger2;
    [HideInInspector]
    public Slider rFinger3;
    [HideInInspector]
    public Slider rFinger4;
    [HideInInspector]
    public Slider rFinger5;
    [HideInInspector]
    public Button rHandButton;

    // 控制左大腿
    [HideInInspector]
    [Header("左腿")]
    public Slider lLegX;
    [HideInInspector]
    public Slider lLegY;
    [HideInInspector]
    public Slider lLegZ;
    [HideInInspector]
    public Button lLegButton;

    //控制右大腿
    [HideInInspector]
    [Header("右腿")]
    public Slider rLegX;
    [HideInInspector]
    public Slider rLegY;
    [HideInInspector]
    public Slider rLegZ;
    [HideInInspector]
    public Button rLegButton;

    // 控制左小腿
    [HideInInspector]
    [Header("左小腿")]
    public Slider lKneeX;
    /// <summary>
    /// The knee panel holds one reset button per side, shared by that side's knee and ankle
    /// sliders.
    /// </summary>
    [HideInInspector]
    public Button lKneeButton;

    // 控制右小腿
    [HideInInspector]
    [Header("右小腿")]
    public Slider rKneeX;
    [HideInInspector]
    public Button rKneeButton;

    // 控制左脚踝
    [HideInInspector]
    [Header("左脚裸")]
    public Slider lFootX;
    // 控制右脚踝
    [HideInInspector]
    [Header("右脚裸")]
    public Slider rFootX;

    /// <summary>
    /// Every path below must exist and carry the named component. Transform.Find returns null for a
    /// missing child, and GetComponent on that null throws, which stops Awake and leaves every
    /// later field unassigned.
    /// </summary>
    void Awake()
    {
        // 控制头
        headX = transform.Find("head/SliderX").GetComponent<Slider>();
        headY = transform.Find("head/SliderY").GetComponent<Slider>();
        headZ = transform.Find("head/SliderZ").GetComponent<Slider>();
        headButton = transform.Find("head/resetButton").GetComponent<Button>();


        // 控制腰
        waistX = transform.Find("waist/SliderX").GetComponent<Slider>();
        waistY = transform.Find("waist/SliderY").GetComponent<Slider>();
        waistZ = transform.Find("waist/SliderZ").GetComponent<Slider>();
        waistButton = transform.Find("waist/resetButton").GetComponent<Button>();

        // 控制左肩膀与胳膊
        lShoulderX = transform.Find("shoulderL/SliderX").GetComponent<Slider>();
        lShoulderY = transform.Find("shoulderL/SliderY").GetComponent<Slider>();
        lShoulderZ = transform.Find("shoulderL/SliderZ").GetComponent<Slider>();
        // On the left shoulder panel the elbow slider is the child named SliderL, beside the X/Y/Z
        // shoulder sliders.
        lElbowY = transform.Find("shoulderL/SliderL").GetComponent<Slider>();
        lShoulderButton = transform.Find("shoulderL/resetButton").GetComponent<Button>();

        // 控制右肩膀与胳膊
        rShoulderX = transform.Find("shoulderR/SliderX").GetComponent<Slider>();
        rShoulderY = transform.Find("shoulderR/SliderY").GetComponent<Slider>();
        rShoulderZ = transform.Find("shoulderR/SliderZ").GetComponent<Slider>();
        // On the right shoulder panel the elbow slider is the child named SliderR.
        rElbowY = transform.Find("shoulderR/SliderR").GetComponent<Slider>();
        rShoulderButton = transform.Find("shoulderR/resetButton").GetComponent<Button>();

        //控制左右腿
        lLegX = transform.Find("leg/SliderXL").GetComponent<Slider>();
        // Both legs share one "leg" panel; the suffix L or R after the axis letter picks the side,
        // and each side has its own reset button.
        lLegY = transform.Find("leg/SliderYL").GetComponent<Slider>();
        lLegZ = transform.Find("leg/SliderZL").GetComponent<Slider>();
        lLegButton = transform.Find("leg/resetButtonL").GetComponent<Button>();

        // The right leg uses the same panel with R-suffixed names.
        rLegX = transform.Find("leg/SliderXR").GetComponent<Slider>();
        rLegY = transform.Find("leg/SliderYR").GetComponent<Slider>();
        rLegZ = transform.Find("leg/SliderZR").GetComponent<Slider>();
        rLegButton = transform.Find("leg/resetButtonR").GetComponent<Button>();

        //左右小腿
        lKneeX = transform.Find("knee/SliderYL").GetComponent<Slider>();
        // The knee panel also supplies the ankle slider: the X-suffixed child goes to the foot
        // field, while the Y-suffixed child on the line above went to the knee field.
        lFootX = transform.Find("knee/SliderXL").GetComponent<Slider>();
        lKneeButton = transform.Find("knee/resetButtonL").GetComponent<Button>();

        rKneeX = transform.Find("knee/SliderYR").GetComponent<Slider>();
        rFootX = transform.Find("knee/SliderXR").GetComponent<Slider>();
        rKneeButton = transform.Find("knee/resetButtonR").GetComponent<Button>();



        // Left wrist sliders and the five finger sliders SliderL1 to SliderL5, in that order from
        // finger 1 to finger 5.
        lHandX = transform.Find("handL/SliderX").GetComponent<Slider>();
        lHandZ = transform.Find("handL/SliderZ").GetComponent<Slider>();
        lHandR = transform.Find("handL/SliderR").GetComponent<Slider>();
        lFinger1 = transform.Find("handL/SliderL1").GetComponent<Slider>();
        lFinger2 = transform.Find("handL/SliderL2").GetComponent<Slider>();
        lFinger3 = transform.Find("handL/SliderL3").GetComponent<Slider>();
        lFinger4 = transform.Find("handL/SliderL4").GetComponent<Slider>();
        lFinger5 = transform.Find("handL/SliderL5").GetComponent<Slider>();
        lHandButton = transform.Find("handL/resetButton").GetComponent<Button>();

        rHandX = transform.Find("handR/SliderX").GetComponent<Slider>();
        rHandZ = transform.Find("handR/SliderZ").GetComponent<Slider>();
        rHandR = transform.Find("handR/SliderR").GetComponent<Slider>();
        // The right hand's finger sliders are also named SliderL1 to SliderL5, found under handR
        // rather than handL.
        rFinger1 = transform.Find("handR/SliderL1").GetComponent<Slider>();
        rFinger2 = transform.Find("handR/SliderL2").GetComponent<Slider>();
        rFinger3 = transform.Find("handR/SliderL3").GetComponent<Slider>();
        rFinger4 = transform.Find("handR/SliderL4").GetComponent<Slider>();
        rFinger5 = transform.Find("handR/SliderL5").GetComponent<Slider>();
        rHandButton = transform.Find("handR/resetButton").GetComponent<Button>();
    }

    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {


    }
    
   
    
}
