/*
 * Records undo steps for a transform. OnEnable snapshots position, rotation and scale and then
 * calls the subclass's openStream to subscribe, and OnDisable disposes that subscription. SaveData
 * pushes JSON built from the snapshot, which still describes the state before the change, and then
 * re-snapshots.
 */
using LitJson;
using UniRx;
using UnityEngine;
public abstract class BaseStepRecord : MonoBehaviour, ISaveData
{
    protected Vector3 position;
    protected Vector3 rotation;
    protected Vector3 scale;
    /// <summary>
    /// 记步流事件
    /// </summary> 
    protected System.IDisposable stream;
    protected bool condition {
        // True only on the frame the left mouse button is released.
        get { return Input.GetMouseButtonUp(0); }
    }
    void OnEnable()
    {
        syncTransform();
        openStream();
    }
    void OnDisable()
    {
        closeStream();
    }
    protected virtual void closeStream()
    {
        if (stream != null)
        {
            stream.Dispose();
            stream = null;
        }
    }
    /// <summary>
    /// 开始监听
    /// </summary>
    public abstract void openStream();
    /// <summary>
    /// 同步transform
    /// </summary>
    public void syncTransform()
    {
        position = transform.position;
        rotation = transform.eulerAngles;
        scale = transform.localScale;
    }
    public void SaveData()
    {
        RecordStepManager.AddLastStack(SaveManager.SaveSceneData(gameObject, getItemData()));
        syncTransform();
    }
    /// <summary>
    /// 获取json
    /// </summary>
    public abstract JsonData getItemData();
}
