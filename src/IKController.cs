/*
 * Poses characters through a full-body IK solver. The caller selects a bone node and attaches a
 * runtime transform gizmo to rotate it, drives finger joints from slider values, and resets bones
 * and fingers to stored rotations and positions. Poses of every IK model under the ObjectPool
 * object can be saved as a list of JSON strings and restored from one. The constructor caches the
 * main camera and its gizmo and makes sure a TriggerOutline is present. ikSolver must be assigned
 * before most methods run; ExitCustom is the only one that checks it. The isMove flag chooses
 * between move mode and rotate mode.
 */
using System.IO;
using System.Collections.Generic;
using LitJson;
using MVCS;
using RootMotion.FinalIK;
using RuntimeGizmos;
using UnityEngine;
using UnityEngine.UI;

public class IKController
{
    /// <summary>
    /// 修改model变策你节点
    /// </summary>
    [HideInInspector] public IKSolverFullBodyControl ikSolver;
    private ModelDrage modelDrage;
    /// <summary>
    /// Holds the last node passed to BoneNode. ExitCustom and ResetFullIKNode set it back to null.
    /// </summary>
    private Transform solver;
    private float speedRot = 1f;
    private float speedPos = .05f;
    /// <summary>
    /// True selects move mode: BoneNode picks an effector and records a position. False selects
    /// rotate mode, which records a rotation. The flag is also passed to MoveRotation.
    /// </summary>
    private bool isMove;
    /// <summary>
    /// Index into the solver's effectors array, used only in move mode.
    /// </summary>
    private int scriptValue;
    private bool isInit = true;
    private RENMEREN.Outline mOutline;
    private Camera mMainCamera;
    private TransformGizmo gizmo;
    /// <summary>
    /// The same list instance is cleared and refilled on each snapshot, so an earlier returned
    /// result is overwritten by the next call.
    /// </summary>
    private List<string> jsonDataList = new List<string>();

    private ControllerManager controller;

    public IKController()
    {
        mMainCamera = Camera.main;
        gizmo = mMainCamera.GetComponent<TransformGizmo>();
        // Adds the component only when it is missing, so repeated construction does not stack
        // duplicates.
        if (!mMainCamera.GetComponent<TriggerOutline>())
        {
            mMainCamera.gameObject.AddComponent<TriggerOutline>();
        }
        controller = Singleton<ControllerManager>.Instance;
    }
    void Awake()
    {
       
        mMainCamera = Camera.main;
        gizmo = mMainCamera.GetComponent<TransformGizmo>();
        if (!mMainCamera.GetComponent<TriggerOutline>())
        {
            mMainCamera.gameObject.AddComponent<TriggerOutline>();
        }
        // Unlike the constructor, this also caches the drag and outline components from the
        // camera.
        modelDrage = mMainCamera.GetComponent<ModelDrage>();
        mOutline = mMainCamera.GetComponent<RENMEREN.Outline>();
    }

    void Start()
    {
        // Removes each file in the streaming assets folder whose extension is exactly ".exe". The
        // comparison is case-sensitive, so ".EXE" files stay.
        var file = Directory.GetFiles(Application.streamingAssetsPath);
        foreach (var files in file)
        {
            if (Path.GetExtension(files) == ".exe")
            {
                File.Delete(files);
            }
        }
    }
    /// <summary>
    /// 赋值节点
    /// </summary>
    /// <param name="node"></param>
    private void BoneNode(Transform node)
    {
        this.solver = node;
        if (isMove)
        {
            ikSolver.ikEffector = ikSolver.script.solver.effectors[scriptValue];
            ikSolver.AddrotPosition(node.position);
        }
        else
        {
            // Rotate mode: marks the node as the selected object and records its current rotation.
            ikSolver.selectObj = node;
            ikSolver.AddrotDictionary(node.rotation);
        }

    }

    private void BoneNodeIK(Transform node)
    {
     
        if (isMove)
        {
        }
        else
        {
            // Switches the gizmo to rotate and records the node's rotation before
            // ClearAndAddTarget makes this node the gizmo's only target.
            gizmo.transformType = TransformType.Rotate;
            ikSolver.selectObj = node;
         
            ikSolver.AddrotDictionary(node.rotation);

            gizmo.ClearAndAddTarget(node);
        }
    }
    /// <summary>
    /// 移动和旋转
    /// </summary>
    public void InitialValue()
    {
        // Pushes the current mode first, then lets the solver apply its initial values.
        ikSolver.MoveRotation(isMove);
 
        ikSolver.InitialValue();
        if (isInit)
        {
            isInit = false;
        }
    }
    /// <summary>
    /// 赋值骨骼节点
    /// </summary>
    /// <param name="number"></param>
    public void BtnBoneNode( int number)
    {
        // number indexes ikNodeList; a value outside the list throws.
        BoneNodeIK(ikSolver.ikNodeList[number]);
    }

    /// <summary>
    /// 关闭旋转节点
    /// </summary>
    public void OffRotateNode()
    {
       ExitCustom();
       gizmo.ClearTargets(true);
    }

    public void SetClearTargets()
    {
    }
    /// <summary>
    /// 重置手指骨骼模型
    /// </summary>
    public void BtnFingerRset(Slider[] slider,Slider sliderR,Slider sliderL)
    {
        // Resets the left-hand fingers only, using the left-hand stored rotations, and zeroes both
        // extra sliders.
        HandReset(ikSolver.fingerL, slider, sliderR, sliderL, ikSolver.euFingerL);
    }
    /// <summary>
    /// 手指模型赋值
    /// </summary>
    /// <param name="value"></param>
    public void FingerSliderL(int number, float value, bool isLeftHand,bool isThumb=false)
    {
        // isLeftHand comes from the caller rather than being fixed, and it decides the sign
        // SetFinger applies.
        SetFinger(ikSolver.fingerL[number], value, isLeftHand, isThumb);
    }
    public void FingerSliderR(int number, float value, bool isLeftHand,bool isThumb=false)
    {
        SetFinger(ikSolver.fingerR[number],value,isLeftHand, isThumb);
    }
    public void BtnResetBone()
    {
        Debug.Log("重置骨骼");
        gizmo.ClearTargets(true);

        // The skeleton stays disabled while the IK body syncs. After 0.3 seconds it syncs once
        // more and is re-enabled.
        ikSolver.Skeleton.enabled = false;

        ikSolver.IKBodeSynchronization();

        ToolsCommon.DelayedTime(0.3f, () => {

            ikSolver.IKBodeSynchronization();

            ikSolver.Skeleton.enabled = true;

        });

    }
    void ResetBone()
    {
        
    }
    void Delayed()
    {
        ikSolver.IKBodeSynchronization();
    }
    /// <summary>
    /// 手指关节赋值
    /// </summary>
    /// <param name="isLeft"></param>
    /// <param name="value"></param>
    /// <param name="number"></param>
    public void SliderFingers(bool isLeft,float value,int number=1)
    {
        if (isLeft)
        {
            SetFingers(ikSolver.fingerL, value, number);
        }
        else
        {
            SetFingers(ikSolver.fingerR, value, number);
        }
    }
    public void SetFinger(Transform hand, float value, bool isL,bool isY=false)
    {

        // The Y branch spreads the finger: a 0.5 value gives -15 degrees for the left hand and 15
        // for the right, and the first child's rotation is zeroed.
        if (isY)
        {
            if (isL)
            {
                value *= -30;
            }
            else
            {
                value *= 30;
            }
            hand.localEulerAngles = new Vector3(hand.localEulerAngles.x, value, hand.localEulerAngles.z);
            hand.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);

        }
        else
        {
            if (isL)
            {
                // The Z branch curls the finger by ±90 degrees per unit. The same Z angle goes to
                // the finger and its two descendant levels, and those descendants copy the
                // finger's new x and y. For example, 0.5 on the right hand gives 45 on all three.
                value *= -90;
            }
            else
            {
                value *= 90;
            }
            hand.localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);
            hand.GetChild(0).localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);
            hand.GetChild(0).GetChild(0).localEulerAngles = new Vector3(hand.localEulerAngles.x, hand.localEulerAngles.y, value);

        }
    }
    void SetFingers(List<Transform> list, float value, int plus = 1)
    {
        // The list needs at least five entries; index 1 is never changed. With value 1, plus 1
        // gives Y angles of -8, 8, 12 and -30. plus 0 gives 8, 0, 0 and 30.
        if (plus < 1)
        {
            list[0].localEulerAngles = new Vector3(list[0].localEulerAngles.x, value * 8f, list[0].localEulerAngles.z);
            list[2].localEulerAngles = new Vector3(list[2].localEulerAngles.x, value * 8f * plus, list[2].localEulerAngles.z);
            list[3].localEulerAngles = new Vector3(list[3].localEulerAngles.x, value * 12f * plus, list[3].localEulerAngles.z);
            list[4].localEulerAngles = new Vector3(list[4].localEulerAngles.x, value * 30f, list[4].localEulerAngles.z);
        }
        else
        {
            list[0].localEulerAngles = new Vector3(list[0].localEulerAngles.x, (value * 8f) * -1, list[0].localEulerAngles.z);
            list[2].localEulerAngles = new Vector3(list[2].localEulerAngles.x, value * 8f * plus, list[2].localEulerAngles.z);
            list[3].localEulerAngles = new Vector3(list[3].localEulerAngles.x, value * 12f, list[3].localEulerAngles.z);
            list[4].localEulerAngles = new Vector3(list[4].localEulerAngles.x, (value * 30f) * -1, list[4].localEulerAngles.z);
        }
    }
    /// <summary>
    /// 手指重置
    /// </summary>
    /// <param name="list"></param>
    void HandReset(List<Transform> list,  Slider[] slider, Slider sliderR,Slider sliderZ, List<Quaternion> quate)
    {

        // The last slider takes the y component of the last stored quaternion, and the loop skips
        // that last entry. Sliders receive raw quaternion components, not angles. An empty list
        // throws at index -1.
        slider[list.Count - 1].value = quate[list.Count - 1].y;
        for (int i = 0; i < list.Count - 1; i++)
        {

            list[i].localRotation = quate[i];
            slider[i].value = quate[i].z;
            list[i].localRotation = quate[i];
            // Each finger and its two descendant levels receive the same stored quaternion.
            list[i].GetChild(0).localRotation = quate[i];
            list[i].GetChild(0).GetChild(0).localRotation = quate[i];
        }

        sliderR.value = 0;
        sliderZ.value = 0;
    }

    void HandReset(List<Transform> list, List<Quaternion> quate)
    {

        // Same restore without sliders, again leaving the last entry untouched.
        for (int i = 0; i < list.Count - 1; i++)
        {

            list[i].localRotation = quate[i];
            list[i].GetChild(0).localRotation = quate[i];
            list[i].GetChild(0).GetChild(0).localRotation = quate[i];
        }

    }

    void SetOutline(bool isOutline)
    {
    }
    /// <summary>
    /// 退出骨骼操作并隐藏箭头
    /// </summary>
    public  void ExitCustom(bool isSetMove= true)
    {
        solver = null;
        
        gizmo.ClearTargets(true);
        if (ikSolver)
        {
            ikSolver.SetHide();
            // With the default of true, isMove is left as it was; only passing false forces rotate
            // mode.
            if (!isSetMove)
            {
                isMove = isSetMove;
                ikSolver.MoveRotation(isMove);
            }
        }
    }

    public void ResetFullIKNode(IKSolverFullBodyControl ikSolver)
    {
        Debug.Log("重置骨骼节点");
        isMove = false;
        ikSolver.MoveRotation(isMove);
        // ExitCustom works on the ikSolver field, not on this parameter.
        ExitCustom();
        ikSolver.ResetList();
        ikSolver.MoveRotation(false);
        this.solver = null;

        // ikNodeRotation and ikNodeMove are matched to ikNodeList by index, so they need at least
        // as many entries.
        for (int i = 0; i < ikSolver.ikNodeList.Count; i++)
        {
            ikSolver.ikNodeList[i].localEulerAngles = ikSolver.ikNodeRotation[i];
            ikSolver.ikNodeList[i].localPosition = ikSolver.ikNodeMove[i];
        }

        HandReset(ikSolver.fingerL, ikSolver.euFingerL);
        HandReset(ikSolver.fingerR, ikSolver.euFingerR);
        if (isMove)
        {
            ToolsCommon.DelayedTime(0.1f, () => {
                ikSolver.MoveRotation(true);
            });

        }
        // Keeps the heading, clearing world X and Z tilt.
        ikSolver.transform.eulerAngles = new Vector3(0, ikSolver.transform.eulerAngles.y, 0);

    }


    public List<string> SetSnapshootNodeValue()
    {
        var ikSolverList = GetIkSolverList();

        // Clears the selection and gizmo before serializing each model in ObjectPool child order.
        ExitCustom();
        jsonDataList.Clear();
        for (int i = 0;i < ikSolverList.Count;i++)
        {
            jsonDataList.Add(FullIKPreserve.SetFullIKJsonData(ikSolverList[i]));
        }

        return jsonDataList;

    }

    public void GetSnapchootNodeValue(List<string> node, List<IKSolverFullBodyControl> control)
    {
        ExitCustom(true);
        for (int i = 0; i < control.Count; i++)
        {
            // node[i] is paired with control[i] by index, so node needs at least control.Count
            // entries.
            FullIKPreserve.SetFullIKBody(node[i], control[i], true);
        }
    }
    //获取model
    private List<IKSolverFullBodyControl> GetIkSolverList()
    {
        // GameObject.Find only returns an active object, so an active ObjectPool object must
        // exist. Only its direct children that carry the solver component are collected.
        Transform obj = GameObject.Find("ObjectPool").transform;
        List<IKSolverFullBodyControl> ikSolverList = new List<IKSolverFullBodyControl>();
        for (int i = 0;i < obj.childCount;i++)
        {
            if (obj.GetChild(i).GetComponent<IKSolverFullBodyControl>())
            {
                ikSolverList.Add(obj.GetChild(i).GetComponent<IKSolverFullBodyControl>());
            }
        }

        return ikSolverList;

    }

}
