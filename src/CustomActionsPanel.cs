/*
 * Wires an inverse-kinematics posing panel: fifteen body-node buttons pick a bone on
 * controller.iKController, and two groups of hand sliders drive finger poses for the left and
 * right hand. Awake resolves every child by path and builds the ordered lists, and Start fetches
 * the controller and then attaches all listeners in InitBtn, so the lists exist before any handler
 * is added. A button's list index is the bone number sent to BtnBoneNode, and each hand's slider
 * array index is the finger number sent to FingerSliderL or FingerSliderR.
 */
using System.Collections.Generic;
using MVCS;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class CustomActionsPanel : MonoBehaviour {
	private ControllerManager controller;

	// 基本的姿态的结点选择按钮
	private Button head;
	private Button waist;
	private Button waistl;

	private Button shoulderL;
	private Button shoulderR;
	private Button elbowL;
	private Button elbowR;
	private Button handL;
	private Button handR;
	private Button legL;
	private Button legR;
	private Button kneeL;
	private Button kneeR;
	private Button footL;
	private Button footR;

	/** 当前选择按钮 */
	private Button currentBtn;

	/// <summary>
	/// Order matters: a button's index in this list is the value passed to BtnBoneNode, and
	/// imageList uses the same indices.
	/// </summary>
	List<Button> btnList = new List<Button> ();
	List<GameObject> imageList = new List<GameObject> ();

	Button rotation;
	Button move;
	Button reset;

	// 切换视角
	Button positionPlayer;
	Button rotationPlayer;

	// 左手框架
	Transform handl;
	Button resetHandL;
	Slider sliderZl;
	Slider sliderRl;
	Slider sliderL1;
	Slider sliderL2;
	Slider sliderL3;
	Slider sliderL4;
	Slider sliderL5;
	private Slider[] sliderL = new Slider[5];

	// 右手框架
	Transform handr;
	Button resetHandR;
	Slider sliderZr;
	Slider sliderRr;
	Slider sliderR1;
	Slider sliderR2;
	Slider sliderR3;
	Slider sliderR4;
	Slider sliderR5;
	private Slider[] sliderR = new Slider[5];

	Button dropdown;

	public Transform TouchCtrl;

	public Button TouchButton;

	private static UnityAction ava;

	public Slider[] SliderL {
		get {
			return sliderL;
		}
	}

	public Slider[] SliderR {
		get {
			return sliderR;
		}
	}

	void Awake () {
		Transform girl = transform.Find ("IK");

		Transform personImage = girl.Find ("personImage");

		head = personImage.Find ("headButton").GetComponent<Button> ();
		waist = personImage.Find ("waistButton").GetComponent<Button> ();
		waistl = personImage.Find ("waist1Button").GetComponent<Button> ();

		shoulderL = personImage.Find ("shoulderLButton").GetComponent<Button> ();
		shoulderR = personImage.Find ("shoulderRButton").GetComponent<Button> ();
		elbowL = personImage.Find ("elbowLButton").GetComponent<Button> ();
		elbowR = personImage.Find ("elbowRButton").GetComponent<Button> ();
		handL = personImage.Find ("handLButton").GetComponent<Button> ();
		handR = personImage.Find ("handRButton").GetComponent<Button> ();
		legL = personImage.Find ("legLButton").GetComponent<Button> ();
		legR = personImage.Find ("legRButton").GetComponent<Button> ();
		kneeL = personImage.Find ("kneeLButton").GetComponent<Button> ();
		kneeR = personImage.Find ("kneeRButton").GetComponent<Button> ();
		footL = personImage.Find ("footLButton").GetComponent<Button> ();
		footR = personImage.Find ("footRButton").GetComponent<Button> ();

		TouchCtrl = girl.Find ("TouchCtrl").gameObject.transform;

		TouchButton = transform.Find ("TouchImage").GetComponent<Button> ();

		btnList.Add (head);
		btnList.Add (waist);
		btnList.Add (waistl);

		btnList.Add (shoulderL);
		btnList.Add (elbowL);
		btnList.Add (handL);

		btnList.Add (shoulderR);
		btnList.Add (elbowR);
		btnList.Add (handR);

		btnList.Add (legL);
		btnList.Add (kneeL);
		btnList.Add (footL);

		btnList.Add (legR);
		btnList.Add (kneeR);
		btnList.Add (footR);

		for (int i = 0; i < btnList.Count; i++) {
			// Each button's first child serves as its selection marker; a button with no children
			// makes GetChild(0) throw.
			imageList.Add (btnList [i].transform.GetChild (0).gameObject);
		}

		reset = personImage.Find ("resetButton").GetComponent<Button> ();

		// 左手操控
		handl = girl.Find ("handL");
		resetHandL = handl.Find ("resetButton").GetComponent<Button> ();
		sliderRl = handl.Find ("SliderR").GetComponent<Slider> ();
		sliderZl = handl.Find ("SliderZ").GetComponent<Slider> ();

		sliderL1 = handl.Find ("SliderL1").GetComponent<Slider> ();
		sliderL2 = handl.Find ("SliderL2").GetComponent<Slider> ();
		sliderL3 = handl.Find ("SliderL3").GetComponent<Slider> ();
		sliderL4 = handl.Find ("SliderL4").GetComponent<Slider> ();
		sliderL5 = handl.Find ("SliderL5").GetComponent<Slider> ();

		// 右手操控
		handr = girl.Find ("handR");
		resetHandR = handr.Find ("resetButton").GetComponent<Button> ();
		sliderRr = handr.Find ("SliderR").GetComponent<Slider> ();
		sliderZr = handr.Find ("SliderZ").GetComponent<Slider> ();

		// The right-hand sliders carry the same names as the left ones and are told apart only by
		// their parent, handR.
		sliderR1 = handr.Find ("SliderL1").GetComponent<Slider> ();
		sliderR2 = handr.Find ("SliderL2").GetComponent<Slider> ();
		sliderR3 = handr.Find ("SliderL3").GetComponent<Slider> ();
		sliderR4 = handr.Find ("SliderL4").GetComponent<Slider> ();
		sliderR5 = handr.Find ("SliderL5").GetComponent<Slider> ();

		// Ordered so that the array index equals the finger index used by the listeners: SliderL2
		// through SliderL5 fill 0 to 3 and SliderL1 takes 4, matching FingerSliderL(4, ...) on
		// sliderL1. BtnFingerRset receives this array together with the R and Z sliders.
		sliderL = new Slider[5];
		sliderL [0] = sliderL2;
		sliderL [1] = sliderL3;
		sliderL [2] = sliderL4;
		sliderL [3] = sliderL5;
		sliderL [4] = sliderL1;

		sliderR = new Slider[5];
		sliderR [0] = sliderR2;
		sliderR [1] = sliderR3;
		sliderR [2] = sliderR4;
		sliderR [3] = sliderR5;
		sliderR [4] = sliderR1;

		Transform switchHolder = this.transform.Find ("SwitchHodler");
		dropdown = switchHolder.Find ("Dropdown").GetComponent<Button> ();
	}

	void Start () {
		controller = Singleton<ControllerManager>.Instance;
				

		TouchButton.onClick.AddListener (delegate {
			if (PublicAttribute.IsVice) {
				TouchCtrl.Find ("Image").gameObject.SetActive (true);
				// Shows the TouchCtrl image only when PublicAttribute.IsVice is set, and passes
				// DelayedTime a callback that hides it again, with a 2-second delay argument.
				ToolsCommon.DelayedTime (2f, delegate {
					TouchCtrl.Find ("Image").gameObject.SetActive (false);
				});
			}
		});

		InitBtn ();
	}

	/// <summary>
	/// Hides every marker, then shows the one at value; -1 leaves all hidden, and a value at or
	/// beyond imageList.Count would throw.
	/// </summary>
	void SetCurrentBtn (int value) {
		foreach (GameObject target in imageList) {
			target.SetActive (false);
		}
		if (value >= 0) {
			imageList [value].SetActive (true);
		}
	}

	void InitBtn () {
		// One counter shared by every button's closure holds the selected index, so clicking
		// another button switches the selection and clicking the selected one again clears it. For
		// example, clicking index 3 sets it to 3 and calls BtnBoneNode(3); clicking index 3 again
		// resets it to -1 and calls OffRotateNode.
		int valueNumber = -1;
		for (int j = 0; j < btnList.Count; j++) {
			// Copied per iteration so each closure keeps its own index rather than the final value
			// of j.
			int number = j;
			btnList [j].onClick.AddListener (delegate() {
				if (valueNumber == number) {
					valueNumber = -1;
					controller.iKController.OffRotateNode();
					SetCurrentBtn(-1);
				} else {
					valueNumber = number;
					SetCurrentBtn(number);
					controller.iKController.BtnBoneNode(number);
				}
			});
		}

		reset.onClick.AddListener (delegate() {
			controller.iKController.BtnResetBone();
		});

		// 左手事件列表:
		resetHandL.onClick.AddListener (delegate() {
			controller.iKController.BtnFingerRset(sliderL,sliderRl,sliderZl);
		});

		sliderRl.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.SliderFingers(true , value, -1);
		});
		sliderZl.onValueChanged.AddListener (delegate (float value) {
			// Setting Slider.value raises that slider's own onValueChanged when the value changes,
			// so this one slider moves all five fingers through their own listeners.
			foreach (Slider sliderl in sliderL) {
				sliderl.value = value;
			};
		});

		sliderL1.onValueChanged.AddListener (delegate (float value) {
			// Index 4 is the only finger sent with the last flag true, and the third argument is
			// inverted between hands, as the right-hand listeners show.
			controller.iKController.FingerSliderL(4, value, false, true);
		});
		sliderL2.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderL(0, value, true, false);
		});
		sliderL3.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderL(1, value, true, false);
		});
		sliderL4.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderL(2, value, true, false);
		});
		sliderL5.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderL(3, value, true, false);
		});

		// 右手事件列表:
		resetHandR.onClick.AddListener (delegate() {
			controller.iKController.BtnFingerRset(sliderR,sliderRr,sliderZr);
		});

		sliderRr.onValueChanged.AddListener (delegate (float value) {
			// Mirrors the left-hand call, with false and 1 in place of true and -1.
			controller.iKController.SliderFingers(false , value, 1);
		});
		sliderZr.onValueChanged.AddListener (delegate (float value) {
			foreach (Slider sliderr in sliderR) {
				sliderr.value = value;
			};
		});

		sliderR1.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderR(4, value, true, true);
		});
		sliderR2.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderR(0, value, false, false);
		});
		sliderR3.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderR(1, value, false, false);
		});
		sliderR4.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderR(2, value, false, false);
		});
		sliderR5.onValueChanged.AddListener (delegate (float value) {
			controller.iKController.FingerSliderR(3, value, false, false);
		});

		dropdown.onClick.AddListener (delegate { });

	}

	/// <summary>
	/// Clears the visible markers each time the panel is enabled.
	/// </summary>
	void OnEnable () {
		SetCurrentBtn(-1);
	}

	void Update () {
	}
}
