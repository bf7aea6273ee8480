/*
 * Collects references to a character-posing UI: body-part buttons plus move and rotate controls
 * under personImage, and a reset button with sliders for each hand under handL and handR. Awake
 * resolves every control by child name and stores it in a public field hidden from the inspector.
 * It also builds btnList from the fifteen body-part buttons and imageList from each button's first
 * child, so the two lists share indices.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UINodeControl : MonoBehaviour
{
    /****
     * S 人物相关界面节点
     ****/
    private Transform fatherNode;
    
    [HideInInspector]
    public Button head;
    [HideInInspector]
    public Button waist;
	[HideInInspector]
	public Button waistl;


    [HideInInspector]
    public Button shoulderL;
    [HideInInspector]
    public Button shoulderR;

    [HideInInspector]
    public Button elbowL;
	[HideInInspector]
	public Button elbowR;

    [HideInInspector]
    public Button handL;
    [HideInInspector]
    public Button handR;
    [HideInInspector]
    public Button legL;
    [HideInInspector]
    public Button legR;
    [HideInInspector]
    public Button kneeL;
    [HideInInspector]
    public Button kneeR;

    [HideInInspector]
    public Button footL;
    [HideInInspector]
    public Button footR;


    //人物控制 旋转 移动
    [HideInInspector]
    public Button rotation;
    [HideInInspector]
    public Button move;
    [HideInInspector]
    public Button reset;

    [HideInInspector]
    public Button front;
    [HideInInspector]
    public Button left;
    [HideInInspector]
    public Button up;

    [HideInInspector]
    public Button down;
    [HideInInspector]
    public Button right;
    [HideInInspector]
    public Button back;

    [HideInInspector]
    public Button positionPlayer;
    [HideInInspector]
    public Button rotationPlayer;

    /// <summary>
    /// Index 0 is head, 1 waist and 2 waistl. Indices 3 to 5 are the left arm from shoulder to hand
    /// and 6 to 8 the right arm. Indices 9 to 11 are the left leg from leg to foot and 12 to 14 the
    /// right leg.
    /// </summary>
    [HideInInspector]
    public List<Button> btnList = new List<Button>();
    /// <summary>
    /// Awake fills this list with the first child of each btnList button, so imageList[i] belongs
    /// to btnList[i]. Because the list is serialized and only appended to, entries set in the
    /// inspector would come first and shift that match.
    /// </summary>
    public List<GameObject> imageList = new List<GameObject>();

	/// <summary>
	/// Root of the left-hand panel, found directly under this object rather than under personImage.
	/// </summary>
	private Transform handl;
    //左手控制节点
    [HideInInspector]
    public Button resetHandL;
    [HideInInspector]
    public Slider sliderZl;
    [HideInInspector]
    public Slider sliderRl;
    [HideInInspector]
    public Slider sliderL1;
    [HideInInspector]
    public Slider sliderL2;
    [HideInInspector]
    public Slider sliderL3;
    [HideInInspector]
    public Slider sliderL4;
    [HideInInspector]
    public Slider sliderL5;

    /// <summary>
    /// Root of the right-hand panel; it uses the same child names as the left panel.
    /// </summary>
    private Transform handr;
    //右手控制节点
    [HideInInspector]
    public Button resetHandR;
    [HideInInspector]
    public Slider sliderZr;
    [HideInInspector]
    public Slider sliderRr;
    /// <summary>
    /// This slider is read from the handR child named SliderL1, just as sliderR2 to sliderR5 come
    /// from SliderL2 to SliderL5, since both hand panels share child names.
    /// </summary>
    [HideInInspector]
    public Slider sliderR1;
    [HideInInspector]
    public Slider sliderR2;
    [HideInInspector]
    public Slider sliderR3;
    [HideInInspector]
    public Slider sliderR4;
    [HideInInspector]
    public Slider sliderR5;
    /****
     * E 人物相关界面节点
     ****/

    void Awake()
    {
        // Transform.Find with a plain name searches only direct children and returns null when the
        // name is missing, so a renamed child makes the following GetComponent call throw and
        // Awake stops there.
        fatherNode = transform.Find("personImage");
        head = fatherNode.Find("headButton").GetComponent<Button>();
        waist = fatherNode.Find("waistButton").GetComponent<Button>();
		waistl = fatherNode.Find("waist1Button").GetComponent<Button>();

        shoulderL = fatherNode.Find("shoulderLButton").GetComponent<Button>();
        shoulderR = fatherNode.Find("shoulderRButton").GetComponent<Button>();

        elbowL = fatherNode.Find("elbowLButton").GetComponent<Button>();
        elbowR = fatherNode.Find("elbowRButton").GetComponent<Button>();

        handL = fatherNode.Find("handLButton").GetComponent<Button>();
        handR = fatherNode.Find("handRButton").GetComponent<Button>();

        legL = fatherNode.Find("legLButton").GetComponent<Button>();
        legR = fatherNode.Find("legRButton").GetComponent<Button>();

        kneeL = fatherNode.Find("kneeLButton").GetComponent<Button>();
        kneeR = fatherNode.Find("kneeRButton").GetComponent<Button>();

        footL = fatherNode.Find("footLButton").GetComponent<Button>();
        footR = fatherNode.Find("footRButton").GetComponent<Button>();

        // This order differs from the field declarations: each arm and leg is added as a chain
        // from root to tip, left before right.
        btnList.Add(head);
        btnList.Add(waist);
		btnList.Add(waistl);

        btnList.Add(shoulderL);
        btnList.Add(elbowL);
        btnList.Add(handL);

        btnList.Add(shoulderR);
        btnList.Add(elbowR);
        btnList.Add(handR);

        btnList.Add(legL);
        btnList.Add(kneeL);
        btnList.Add(footL);

        btnList.Add(legR);
        btnList.Add(kneeR);
        btnList.Add(footR);

        for(int i=0;i< btnList.Count;i++)
        {
            // GetChild(0) requires every body-part button to have at least one child.
            imageList.Add(btnList[i].transform.GetChild(0).gameObject);
        }

        rotation = fatherNode.Find("rotationButton").GetComponent<Button>();
        move = fatherNode.Find("moveButton").GetComponent<Button>();
        // This resetButton is a child of personImage. Each hand panel has its own child with the
        // same name, and the direct-child search keeps them apart.
        reset = fatherNode.Find("resetButton").GetComponent<Button>();

        front = fatherNode.Find("frontButton").GetComponent<Button>();
        left = fatherNode.Find("leftButton").GetComponent<Button>();
        up = fatherNode.Find("upButton").GetComponent<Button>();

        down = fatherNode.Find("downButton").GetComponent<Button>();
        right = fatherNode.Find("rightButton").GetComponent<Button>();
        back = fatherNode.Find("backButton").GetComponent<Button>();

        positionPlayer = fatherNode.Find("positionButton").GetComponent<Button>();
        rotationPlayer = fatherNode.Find("rotatButton").GetComponent<Button>();



        handl = transform.Find("handL");
        resetHandL = handl.Find("resetButton").GetComponent<Button>();
        sliderRl = handl.Find("SliderR").GetComponent<Slider>();
        sliderZl = handl.Find("SliderZ").GetComponent<Slider>();

        sliderL1 = handl.Find("SliderL1").GetComponent<Slider>();
        sliderL2 = handl.Find("SliderL2").GetComponent<Slider>();
        sliderL3 = handl.Find("SliderL3").GetComponent<Slider>();
        sliderL4 = handl.Find("SliderL4").GetComponent<Slider>();
        sliderL5 = handl.Find("SliderL5").GetComponent<Slider>();

        handr = transform.Find("handR");
        resetHandR = handr.Find("resetButton").GetComponent<Button>();
        sliderRr = handr.Find("SliderR").GetComponent<Slider>();
        sliderZr = handr.Find("SliderZ").GetComponent<Slider>();

        sliderR1 = handr.Find("SliderL1").GetComponent<Slider>();
        sliderR2 = handr.Find("SliderL2").GetComponent<Slider>();
        sliderR3 = handr.Find("SliderL3").GetComponent<Slider>();
        sliderR4 = handr.Find("SliderL4").GetComponent<Slider>();
        sliderR5 = handr.Find("SliderL5").GetComponent<Slider>();
    }

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
