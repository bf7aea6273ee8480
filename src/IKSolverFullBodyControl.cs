using System.Collections.Generic;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-body posing rig of a character, driving Final IK's FullBodyBipedIK (script). Rotate mode
/// turns single joints (selectObj), move mode drags the IK effectors (ikEffector); each change is
/// recorded first so Ctrl+Z can take it back. The rest pose of the joints (ikNodeRotation,
/// ikNodeMove) and fingers (euFingerL/R) is taken in Awake when not set.
/// </summary>
public class IKSolverFullBodyControl : MonoBehaviour
{
    public List<Transform> ikNodeList = new List<Transform>();
    public List<Vector3> ikNodeRotation = new List<Vector3>();
    public List<Vector3> ikNodeMove = new List<Vector3>();
    public List<Transform> fingerL = new List<Transform>();
    public List<Transform> fingerR = new List<Transform>();
    public List<Quaternion> euFingerL = new List<Quaternion>();
    public List<Quaternion> euFingerR = new List<Quaternion>();
    public Slider[] sliderL;
    public Slider[] sliderR;
    public Transform lEye;
    public Transform rEye;
    public Transform leftHand;
    public Transform rightHand;
    public Transform selectObj;
    public Behaviour Skeleton;
    public Animator animator;
    public FullBodyBipedIK script;
    public IKEffector ikEffector;

    private readonly List<KeyValuePair<IKEffector, Vector3>> positionRecords = new List<KeyValuePair<IKEffector, Vector3>>();
    private readonly List<KeyValuePair<Transform, Quaternion>> rotationRecords = new List<KeyValuePair<Transform, Quaternion>>();

    void Awake()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
        if (script == null)
            script = GetComponentInChildren<FullBodyBipedIK>();
        if (ikNodeRotation.Count == 0 && ikNodeMove.Count == 0)
        {
            foreach (Transform node in ikNodeList)
            {
                ikNodeRotation.Add(node.localEulerAngles);
                ikNodeMove.Add(node.localPosition);
            }
        }
        if (euFingerL.Count == 0)
            fingerL.ForEach(f => euFingerL.Add(f.localRotation));
        if (euFingerR.Count == 0)
            fingerR.ForEach(f => euFingerR.Add(f.localRotation));
    }

    /// <summary>
    /// Records where the selected effector is before it is moved.
    /// </summary>
    public void AddrotPosition(Vector3 position)
    {
        if (ikEffector != null)
            positionRecords.Add(new KeyValuePair<IKEffector, Vector3>(ikEffector, position));
    }

    /// <summary>
    /// Records the selected joint's rotation before it is turned.
    /// </summary>
    public void AddrotDictionary(Quaternion rotation)
    {
        if (selectObj != null)
            rotationRecords.Add(new KeyValuePair<Transform, Quaternion>(selectObj, rotation));
    }

    /// <summary>
    /// Ctrl+Z in move mode: the last moved effector goes back to its recorded position.
    /// </summary>
    public void PotLeftControlZ()
    {
        if (positionRecords.Count == 0)
            return;
        KeyValuePair<IKEffector, Vector3> record = positionRecords[positionRecords.Count - 1];
        positionRecords.RemoveAt(positionRecords.Count - 1);
        record.Key.position = record.Value;
        if (record.Key.target != null)
            record.Key.target.position = record.Value;
    }

    /// <summary>
    /// Ctrl+Z in rotate mode: the last turned joint goes back to its recorded rotation.
    /// </summary>
    public void RotLeftControlZ()
    {
        if (rotationRecords.Count == 0)
            return;
        KeyValuePair<Transform, Quaternion> record = rotationRecords[rotationRecords.Count - 1];
        rotationRecords.RemoveAt(rotationRecords.Count - 1);
        if (record.Key != null)
            record.Key.rotation = record.Value;
    }

    public void ResetList()
    {
        positionRecords.Clear();
        rotationRecords.Clear();
    }

    /// <summary>
    /// Switches between move mode (the effectors pull the body) and rotate mode (the effectors let
    /// go); the effectors start from the current pose so nothing jumps.
    /// </summary>
    public void MoveRotation(bool isMove)
    {
        if (script == null)
            return;
        IKBodeSynchronization();
        foreach (IKEffector effector in script.solver.effectors)
            effector.positionWeight = isMove ? 1f : 0f;
    }

    /// <summary>
    /// Entering custom posing: no joint or effector is selected and no change is recorded yet.
    /// </summary>
    public void InitialValue()
    {
        SetHide();
        ResetList();
        IKBodeSynchronization();
    }

    /// <summary>
    /// Puts every effector (and its target) on its bone, so the IK matches the pose on screen.
    /// </summary>
    public void IKBodeSynchronization()
    {
        if (script == null)
            return;
        foreach (IKEffector effector in script.solver.effectors)
        {
            if (effector.bone == null)
                continue;
            effector.position = effector.bone.position;
            effector.rotation = effector.bone.rotation;
            if (effector.target != null)
            {
                effector.target.position = effector.bone.position;
                effector.target.rotation = effector.bone.rotation;
            }
        }
    }

    /// <summary>
    /// Leaving the current joint: nothing stays selected.
    /// </summary>
    public void SetHide()
    {
        selectObj = null;
        ikEffector = null;
    }

    /// <summary>
    /// Back to the rest pose (a character taken again from the pool).
    /// </summary>
    public void ResetIk()
    {
        SetHide();
        ResetList();
        for (int i = 0; i < ikNodeList.Count && i < ikNodeRotation.Count && i < ikNodeMove.Count; i++)
        {
            ikNodeList[i].localEulerAngles = ikNodeRotation[i];
            ikNodeList[i].localPosition = ikNodeMove[i];
        }
        for (int i = 0; i < fingerL.Count && i < euFingerL.Count; i++)
            fingerL[i].localRotation = euFingerL[i];
        for (int i = 0; i < fingerR.Count && i < euFingerR.Count; i++)
            fingerR[i].localRotation = euFingerR[i];
        MoveRotation(false);
    }

    /// <summary>
    /// Sets the finger sliders from the fingers' current rotation without moving them (the
    /// values HandReset uses: y for the thumb, the last finger, z for the others).
    /// </summary>
    public void GetSliderValue()
    {
        SetSliders(sliderL, fingerL);
        SetSliders(sliderR, fingerR);
    }

    private static void SetSliders(Slider[] sliders, List<Transform> fingers)
    {
        if (sliders == null)
            return;
        for (int i = 0; i < sliders.Length && i < fingers.Count; i++)
        {
            if (sliders[i] != null)
                sliders[i].SetValueWithoutNotify(i == fingers.Count - 1 ? fingers[i].localRotation.y : fingers[i].localRotation.z);
        }
    }
}
