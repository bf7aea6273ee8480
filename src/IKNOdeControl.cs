/*
 * Connects an on-screen IK posing panel to a character's full-body IK controller (ikSolver) and to
 * the transform gizmo on the main camera. Awake collects the camera components and the panel, and
 * InitialValue must run before the panel works, because it wires every listener the first time it
 * is called. Shared state drives the whole class: isMove picks position editing or rotation
 * editing, solver holds the node last recorded, and scriptValue holds the effector index for move
 * mode. Finger sliders become local Euler angles on the finger bones. The snapshot methods turn
 * each IK controller under "ObjectPool" into a JSON string with FullIKPreserve and later apply the
 * strings back by index.
 */
using DG.Tweening;
using RootMotion.FinalIK;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class IKNOdeControl : MonoBehaviour
{

    //关节父级
    public IKSolverFullBodyControl ikSolver;
    //UI节点方法
    public UINodeControl uiNode;
    //人物拖拽
    private ModelDrage modelDrage;
    //控制器
    private Transform solver;

    /// <summary>
    /// True for position (effector) editing, false for joint rotation editing; set by the move and
    /// rotation buttons and pushed to ikSolver and modelDrage in SetMoveRotation.
    /// </summary>
    private bool isMove = false;

    /// <summary>
    /// Index into the solver's effectors array, used by BoneNode in move mode: 0 for waist, 5 and 6
    /// for the hands, 7 and 8 for the feet, as set in InitialButton.
    /// </summary>
    private int scriptValue = 0;

    float speedRot = 1;
    float speedPos = 0.05f;

    private TriggerOutline triggerOutline;

    private RENMEREN.Outline mOutline;
    private bool mOutlineEnabled;
    private Camera mMainCamera;

    private RuntimeGizmos.TransformGizmo gizmo;

    List<string> jsonDataList = new List<string>();
    List<GameObject> roBodyList = new List<GameObject>();

    /// <summary>
    /// Guards InitialButton so the listeners in it are added only on the first InitialValue call;
    /// several of them are added without removing earlier ones.
    /// </summary>
    bool isInit = true;
    public RuntimeGizmos.TransformGizmo Gizmo
    {
        get
        {
            return gizmo;
        }
    }
    /// <summary>
    /// Requires a camera tagged MainCamera that carries the gizmo, ModelDrage and Outline
    /// components; TriggerOutline is added if it is missing.
    /// </summary>
    private void Awake()
    {
        mMainCamera = Camera.main;
        gizmo = mMainCamera.GetComponent<RuntimeGizmos.TransformGizmo>();
        if (!mMainCamera.GetComponent<TriggerOutline>())
        {
            mMainCamera.gameObject.AddComponent<TriggerOutline>();
        }
        triggerOutline = mMainCamera.GetComponent<TriggerOutline>();
        if (null == uiNode)
        {
            // Used only when the field was not assigned in the Inspector; Find returns null if the
            // path is absent, so GetComponent would then throw.
            uiNode = GameObject.Find("UIRoot/RightPanel/CustomActionItem/IKPanel").GetComponent<UINodeControl>();
        }
        modelDrage = mMainCamera.GetComponent<ModelDrage>();
        mOutline = mMainCamera.GetComponent<RENMEREN.Outline>();
    }

    // Use this for initialization
    void Start()
    {
        string[] file = Directory.GetFiles(Application.streamingAssetsPath);
        foreach (string item in file)
        {
            if (Path.GetExtension(item) == ".exe")
            {
                File.Delete(item);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate1()
    {
        // Fires once per press: LeftControl must be held and Z pressed this frame. ExitCustom
        // clears the selection before the mode-specific call on ikSolver.
        if (UnityEngine.Input.GetKey(KeyCode.LeftControl) && ikSolver && UnityEngine.Input.GetKeyDown(KeyCode.Z))
        {
            ExitCustom();
            if (isMove)
            {
                ikSolver.PotLeftControlZ();
            }
            else
            {
                ikSolver.RotLeftControlZ();
            }
        }
    }

    //关节点
    void BoneNode(Transform node)
    {
        // Remembers the node so the direction buttons can record its current position or rotation
        // again later.
        solver = node;
        if (isMove)
        {
            // In move mode the effector comes from scriptValue, so the body-part button must be
            // clicked before a node is chosen.
            ikSolver.ikEffector = ikSolver.script.solver.effectors[scriptValue];
            ikSolver.AddrotPosition(node.position);
        }
        else
        {
            ikSolver.selectObj = node;
            ikSolver.AddrotDictionary(node.rotation);
        }
    }

    void BoneNodeIK(Transform node)
    {
        if (isMove)
        {
        }
        else
        {
            // Only rotation mode does anything here; the gizmo is put into Rotate and targets just
            // this node, after its current rotation is recorded with ikSolver.
            gizmo.transformType = RuntimeGizmos.TransformType.Rotate;
            ikSolver.selectObj = node;
            ikSolver.AddrotDictionary(node.rotation);
            gizmo.ClearAndAddTarget(node);
        }
    }

    //初始化
    public void InitialValue()
    {
        ikSolver.MoveRotation(isMove);
        ikSolver.InitialValue();
        // The listeners are wired once, but mode, hidden buttons and outline state are reset on
        // every call.
        if (isInit)
        {
            isInit = false;
            InitialButton();
        }
        uiNode.move.gameObject.SetActive(false);
        uiNode.rotation.gameObject.SetActive(false);
        triggerOutline.isState = false;
        // Stores whether the outline was on so SetOutline can turn it back on after editing ends.
        mOutlineEnabled = mOutline.enabled;
        mOutline.enabled = false;
    }

    void InitialButton()
    {
        // Captured by every button lambda below, so it records which node button is selected
        // across all of them. Example: clicking button 2 sets it to 2, lights image 2 and puts the
        // gizmo on ikNodeList[2]; clicking button 2 again sets -1, exits editing and clears the
        // gizmo.
        int valueNumber = -1;
        SetButtonEffect(0, false);
        for (int i = 0; i < uiNode.btnList.Count; i++)
        {
            // Copy of the loop variable so each lambda keeps its own index instead of the final
            // value of i.
            int number = i;
            uiNode.btnList[i].onClick.RemoveAllListeners();
            uiNode.btnList[i].onClick.AddListener(() =>
            {
                if (valueNumber == number)
                {
                    valueNumber = -1;
                    ExitCustom();
                    gizmo.ClearTargets(true);
                    return;
                }
                valueNumber = number;
                SetButtonEffect(number);
                BoneNodeIK(ikSolver.ikNodeList[number]);
            });
        }
        uiNode.waist.onClick.AddListener(() => { scriptValue = 0; });
        uiNode.handL.onClick.AddListener(() => { scriptValue = 5; });
        uiNode.handR.onClick.AddListener(() => { scriptValue = 6; });
        uiNode.footL.onClick.AddListener(() => { scriptValue = 7; });
        uiNode.footR.onClick.AddListener(() => { scriptValue = 8; });
        uiNode.resetHandL.onClick.AddListener(() => { HandReset(ikSolver.fingerL, ikSolver.sliderL, uiNode.sliderRl, uiNode.sliderZl, ikSolver.euFingerL); });
        uiNode.resetHandR.onClick.AddListener(() => { HandReset(ikSolver.fingerR, ikSolver.sliderR, uiNode.sliderRr, uiNode.sliderZr, ikSolver.euFingerR); });
        uiNode.sliderL1.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerL[4], value, false, true); });
        uiNode.sliderL2.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerL[0], value, true); });
        uiNode.sliderL3.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerL[1], value, true); });
        uiNode.sliderL4.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerL[2], value, true); });
        uiNode.sliderL5.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerL[3], value, true); });
        // The spread sliders pass -1 for the left hand and 1 for the right, which picks the branch
        // in SetFingers.
        uiNode.sliderRl.onValueChanged.AddListener((float value) => { SetFingers(ikSolver.fingerL, value, -1); });
        // The grip sliders move all five finger sliders of one hand, and each of those in turn
        // runs its own per-finger listener.
        uiNode.sliderZl.onValueChanged.AddListener((float value) => { SetFinger(value, true); });
        uiNode.sliderR1.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerR[4], value, true, true); });
        uiNode.sliderR2.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerR[0], value, false); });
        uiNode.sliderR3.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerR[1], value, false); });
        uiNode.sliderR4.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerR[2], value, false); });
        uiNode.sliderR5.onValueChanged.AddListener((float value) => { SetFinger(ikSolver.fingerR[3], value, false); });
        uiNode.sliderRr.onValueChanged.AddListener((float value) => { SetFingers(ikSolver.fingerR, value, 1); });
        uiNode.sliderZr.onValueChanged.AddListener((float value) => { SetFinger(value, false); });
        uiNode.rotation.onClick.AddListener(() => {
            isMove = false;
            ExitCustom();
            ikSolver.Skeleton.enabled = true;
            ikSolver.script.enabled = false;
            SetMoveRotation();
        });
        uiNode.move.onClick.AddListener(() => {
            isMove = true;
            ExitCustom();
            ikSolver.Skeleton.enabled = false;
            ikSolver.script.enabled = true;
            SetMoveRotation();
        });
        uiNode.positionPlayer.onClick.AddListener(() =>
        {
            gizmo.ClearTargets(true);
            SetButtonEffect(0, false);
            gizmo.transformType = RuntimeGizmos.TransformType.Move;
            gizmo.ClearAndAddTarget(ikSolver.transform);
        });
        uiNode.rotationPlayer.onClick.AddListener(() =>
        {
            SetButtonEffect(0, false);
            gizmo.ClearTargets(true);
            gizmo.transformType = RuntimeGizmos.TransformType.Rotate;
            gizmo.ClearAndAddTarget(ikSolver.transform);
        });
        // Sets the animator parameters to 0, syncs the IK bodies after 1 second, and turns the
        // skeleton back on 2 seconds after that, 3 seconds from the click.
        uiNode.reset.onClick.AddListener(() =>
        {
            Debug.Log("动作切换保存");
            gizmo.ClearTargets(true);
            ikSolver.Skeleton.enabled = false;
            ikSolver.animator.SetInteger("status", 0);
            ikSolver.animator.SetInteger("face", 0);
            DelayedTime(1, () =>
            {
                ikSolver.IKBodeSynchronization();

                DelayedTime(2, () =>
                {
                    ikSolver.Skeleton.enabled = true;
                });
            });

        });

        // Each direction button, when a node has been recorded, records that node's current
        // position (move mode) or rotation (rotation mode) again.
        uiNode.front.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }
            }
        });

        uiNode.back.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }
            }
        });

        uiNode.left.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }
            }
        });

        uiNode.right.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }

            }
        });
        uiNode.up.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }
            }
        });
        uiNode.down.onClick.AddListener(() =>
        {
            if (null != solver)
            {
                if (isMove)
                {
                    ikSolver.AddrotPosition(solver.position);
                }
                else
                {
                    ikSolver.AddrotDictionary(solver.rotation);

                }
            }
        });
    }

    /// <summary>
    /// Turns a slider value into an angle: 30 degrees per unit around Y when isY, otherwise 90
    /// degrees per unit around Z, negated for the left hand. Example: value 0.5 on a left finger
    /// without isY gives -45 on Z for the finger and its two child joints.
    /// </summary>
    public void SetFinger(Transform hand, float value, bool isL, bool isY = false)
    {
        if (isY)
        {
            if (isL)
            {
                value = -value * 30;
            }
            else
            {
                value = value * 30;
            }
            hand.localEulerAngles = new Vector3(hand.localEulerAngles.x, value, hand.localEulerAngles.z);
            // A Y (spread) change zeroes the first child joint's local rotation.
            hand.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            if (isL)
            {
                value = -value * 90;
            }
            else
            {
                value = value * 90;
            }
            hand.localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);
            // The two child joints take the parent's X and Y angles along with the new Z.
            hand.GetChild(0).localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);
            hand.GetChild(0).GetChild(0).localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);
        }
    }

    /// <summary>
    /// Spreads four fingers around local Y; list[1] is not changed. With plus -1 and value 1 the
    /// angles are 8, -8, -12 and 30 for list[0], [2], [3] and [4]; with plus 1 they are -8, 8, 12
    /// and -30.
    /// </summary>
    void SetFingers(List<Transform> list, float value, int plus = 1)
    {
        if (plus < 1)
        {
            list[0].localEulerAngles = new Vector3(list[0].localEulerAngles.x, value * 8, list[0].localEulerAngles.z);
            list[2].localEulerAngles = new Vector3(list[2].localEulerAngles.x, value * 8 * plus, list[2].localEulerAngles.z);
            list[3].localEulerAngles = new Vector3(list[3].localEulerAngles.x, value * 12 * plus, list[3].localEulerAngles.z);
            list[4].localEulerAngles = new Vector3(list[4].localEulerAngles.x, value * 30, list[4].localEulerAngles.z);
        }
        else
        {
            list[0].localEulerAngles = new Vector3(list[0].localEulerAngles.x, value * 8 * -1, list[0].localEulerAngles.z);
            list[2].localEulerAngles = new Vector3(list[2].localEulerAngles.x, value * 8 * plus, list[2].localEulerAngles.z);
            list[3].localEulerAngles = new Vector3(list[3].localEulerAngles.x, value * 12, list[3].localEulerAngles.z);
            list[4].localEulerAngles = new Vector3(list[4].localEulerAngles.x, value * 30 * -1, list[4].localEulerAngles.z);
        }
    }

    /// <summary>
    /// Setting Slider.value fires onValueChanged when the value changes, so each finger's handler
    /// applies the new angle.
    /// </summary>
    void SetFinger(float value, bool isL)
    {
        if (isL)
        {
            uiNode.sliderL1.value = value;
            uiNode.sliderL2.value = value;
            uiNode.sliderL3.value = value;
            uiNode.sliderL4.value = value;
            uiNode.sliderL5.value = value;
        }
        else
        {
            uiNode.sliderR1.value = value;
            uiNode.sliderR2.value = value;
            uiNode.sliderR3.value = value;
            uiNode.sliderR4.value = value;
            uiNode.sliderR5.value = value;
        }
    }

    /// <summary>
    /// Restores a hand to the stored quaternions and moves its sliders to match; quate and slider
    /// must have at least list.Count entries. The loop covers every transform but the last, whose
    /// slider is set from the Y component of its stored quaternion. Setting slider values can fire
    /// their listeners.
    /// </summary>
    void HandReset(List<Transform> list, Slider[] slider, Slider sliderR, Slider sliderZ, List<Quaternion> quate)
    {
        slider[list.Count - 1].value = quate[list.Count - 1].y;
        for (int i = 0; i < list.Count - 1; i++)
        {
            list[i].localRotation = quate[i];
            slider[i].value = quate[i].z;
            list[i].localRotation = quate[i];
            list[i].GetChild(0).localRotation = quate[i];
            list[i].GetChild(0).GetChild(0).localRotation = quate[i];
        }
        sliderR.value = 0;
        sliderZ.value = 0;
    }

    /// <summary>
    /// Same rotation restore with no slider changes, used when resetting a character that may not
    /// be the one the panel edits.
    /// </summary>
    void HandReset(List<Transform> list, List<Quaternion> quate)
    {
        for (int i = 0; i < list.Count - 1; i++)
        {
            list[i].localRotation = quate[i];
            list[i].GetChild(0).localRotation = quate[i];
            list[i].GetChild(0).GetChild(0).localRotation = quate[i];
        }
    }

    /// <summary>
    /// Acts only if the outline was on when InitialValue ran, and clears that flag, so the outline
    /// is switched back at most once per InitialValue.
    /// </summary>
    void SetOutline(bool isOutline)
    {
        if (mOutlineEnabled)
        {
            mOutlineEnabled = false;
            mOutline.enabled = isOutline;
        }
    }

    void SetMoveRotation()
    {
        // Switching mode drops the recorded node, so the direction buttons do nothing until a new
        // node is selected.
        solver = null;

        if (isMove)
        {
            uiNode.move.gameObject.SetActive(false);
            uiNode.rotation.gameObject.SetActive(true);
            ikSolver.MoveRotation(isMove);
            // The joint node buttons are shown only in rotation mode; in move mode they are
            // hidden.
            SetActiveNode(false);
        }
        else
        {
            uiNode.rotation.gameObject.SetActive(false);
            uiNode.move.gameObject.SetActive(true);
            ikSolver.MoveRotation(isMove);
            SetActiveNode(true);
        }
        modelDrage.isMove = isMove;
    }

    void SetActiveNode(bool isNode)
    {
        uiNode.head.gameObject.SetActive(isNode);
        uiNode.waist.gameObject.SetActive(isNode);
        uiNode.waistl.gameObject.SetActive(isNode);
        uiNode.shoulderL.gameObject.SetActive(isNode);
        uiNode.shoulderR.gameObject.SetActive(isNode);
        uiNode.elbowL.gameObject.SetActive(isNode);
        uiNode.elbowR.gameObject.SetActive(isNode);
        uiNode.legL.gameObject.SetActive(isNode);
        uiNode.legR.gameObject.SetActive(isNode);
        uiNode.kneeL.gameObject.SetActive(isNode);
        uiNode.kneeR.gameObject.SetActive(isNode);
    }

    /// <summary>
    /// Leaves editing: clears the gizmo, highlights and recorded node, hides the IK markers and
    /// turns outline triggering back on. With the default true the mode stays as it is; passing
    /// false forces rotation mode.
    /// </summary>
    public void ExitCustom(bool isSetMove = true)
    {
        solver = null;
        gizmo.ClearTargets(true);
        SetButtonEffect(0, false);
        if (ikSolver)
        {
            ikSolver.SetHide();
            triggerOutline.isState = true;
            SetOutline(true);
            if (!isSetMove)
            {
                isMove = isSetMove;
                ikSolver.MoveRotation(isMove);
            }
        }
    }

    /// <summary>
    /// Hides every highlight image and then, if isEnabled, shows the one at index value, which must
    /// be a valid index into imageList.
    /// </summary>
    void SetButtonEffect(int value, bool isEnabled = true)
    {
        for (int i = 0; i < uiNode.imageList.Count; i++)
        {
            uiNode.imageList[i].SetActive(false);
        }
        if (isEnabled)
        {
            uiNode.imageList[value].SetActive(true);
        }
    }

    public void DelayedTime(float time, System.Action action)
    {
        StartCoroutine(Delayed(time, action));
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, and the coroutine runs on this component, so it stops if
    /// the object is disabled or destroyed first.
    /// </summary>
    IEnumerator Delayed(float time, System.Action action)
    {
        yield return new WaitForSeconds(time);
        action?.Invoke();
    }

    /// <summary>
    /// 骨骼重置节点方法
    /// </summary>
    public void ResetFullIKNode()
    {
        ExitCustom();
        ikSolver.ResetList();
        ikSolver.MoveRotation(false);
        solver = null;

        for (int i = 0; i < ikSolver.ikNodeList.Count; i++)
        {
            // ikNodeRotation and ikNodeMove are read by the same index as ikNodeList, so they need
            // at least as many entries.
            ikSolver.ikNodeList[i].localEulerAngles = ikSolver.ikNodeRotation[i];
            ikSolver.ikNodeList[i].localPosition = ikSolver.ikNodeMove[i];
        }
        HandReset(ikSolver.fingerL, ikSolver.sliderL, uiNode.sliderRl, uiNode.sliderZl, ikSolver.euFingerL);
        HandReset(ikSolver.fingerR, ikSolver.sliderR, uiNode.sliderRr, uiNode.sliderZr, ikSolver.euFingerR);
        // In move mode, move editing is turned back on 0.1 seconds after the reset turned it off.
        if (isMove)
        {
            DelayedTime(0.1f, () =>
            {
                ikSolver.MoveRotation(true);
            });
        }
        // Keeps only the character's yaw. Example: angles (10, 90, 5) become (0, 90, 0).
        ikSolver.transform.eulerAngles = new Vector3(0, ikSolver.transform.eulerAngles.y, 0);
    }

    /// <summary>
    /// The parameter hides the field: ExitCustom works on the field ikSolver, while every other
    /// step acts on the character passed in.
    /// </summary>
    public void ResetFullIKNode(IKSolverFullBodyControl ikSolver)
    {
        Debug.Log("重置骨骼节点");
        isMove = false;
        ikSolver.MoveRotation(isMove);
        ExitCustom();
        ikSolver.ResetList();
        ikSolver.MoveRotation(false);
        solver = null;

        for (int i = 0; i < ikSolver.ikNodeList.Count; i++)
        {
            ikSolver.ikNodeList[i].localEulerAngles = ikSolver.ikNodeRotation[i];
            ikSolver.ikNodeList[i].localPosition = ikSolver.ikNodeMove[i];
        }

        HandReset(ikSolver.fingerL, ikSolver.euFingerL);
        HandReset(ikSolver.fingerR, ikSolver.euFingerR);
        if (isMove)
        {
            DelayedTime(0.1f, () =>
            {
                ikSolver.MoveRotation(true);
            });
        }
        ikSolver.transform.eulerAngles = new Vector3(0, ikSolver.transform.eulerAngles.y, 0);

    }
    /// <summary>
    /// 骨骼节点快照
    /// </summary>
    /// <returns></returns>
    public List<string> SetSnapshootNodeValue()
    {
        List<IKSolverFullBodyControl> ikControl = GetIkSolverList();
        ExitCustom();
        // The same list object is cleared and returned each time, so a caller holding an earlier
        // result sees it replaced on the next call.
        jsonDataList.Clear();
        for (int i = 0; i < ikControl.Count; i++)
        {
            jsonDataList.Add(FullIKPreserve.SetFullIKJsonData(ikControl[i]));
        }
        return jsonDataList;
    }
    /// <summary>
    /// 获取快照数据设置
    /// </summary>
    /// <param name="node"></param>
    /// <param name="control"></param>
    public void GetSnapchootNodeValue(List<string> node, List<IKSolverFullBodyControl> control)
    {
        ExitCustom();
        for (int i = 0; i < control.Count; i++)
        {
            // Strings and controllers are paired by index, so node needs at least control.Count
            // entries.
            FullIKPreserve.SetFullIKBody(node[i], control[i], true);
        }
    }
    /// <summary>
    /// 获取人物集合
    /// </summary>
    /// <returns></returns>
    List<IKSolverFullBodyControl> GetIkSolverList()
    {
        Transform roleTransform = GameObject.Find("ObjectPool").transform;
        List<IKSolverFullBodyControl> list = new List<IKSolverFullBodyControl>();
        // Checks only direct children of "ObjectPool" and keeps those that carry an
        // IKSolverFullBodyControl.
        for (int i = 0; i < roleTransform.childCount; i++)
        {
            if (roleTransform.GetChild(i).GetComponent<IKSolverFullBodyControl>())
            {
                list.Add(roleTransform.GetChild(i).GetComponent<IKSolverFullBodyControl>());
            }
        }
        return list;
    }
}
