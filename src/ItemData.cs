/*
 * Holds three separate transform snapshots and a character state for its object. recordData and
 * reseData store and restore public world-space values. Start captures a private initial pose that
 * GetInitTransForm restores. SetAllTrans and GetAllTrans work with a list of child transforms. The
 * state number is read from and written to a CharacterItem on the same object.
 */
using MVCS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 记录物品数据
/// </summary>
public class ItemData : MonoBehaviour
{
    #region 变形
    [HideInInspector]
    public Vector3 position;
    [HideInInspector]
    public Quaternion rotate;
    [HideInInspector]
    public Vector3 scale;
    #endregion


    //主角状态
    public int state;

    //上传的数据
    public bool IsAB;
    public string AbPath;
    public string UrlPaht;
    private Vector3  initPosition;
    private Quaternion initRotation;
    private Vector3 initLocalScale;
    #region 动态测设数据
    /// <summary>
    /// 当imageTarget消失的时候用来保存物体的transform
    /// </summary>
    public List<Transform> transformschild = new List<Transform>();
    #endregion
    public void reseData()
    {
        // Restores what recordData stored; if recordData has not run, these are the field
        // defaults.
        transform.position = position;
        transform.rotation = rotate;
        transform.localScale = scale;
    }

    private void Start()
    {
         // Captured once, when the object first starts. The position is world space but the
         // rotation is local, and GetInitTransForm writes them back in the same mix.
         initPosition = transform.position;
         initRotation = transform.localRotation;
         initLocalScale = transform.localScale;
    }

    /// <summary>
    /// 获取初始化的数据
    /// </summary>
    public void GetInitTransForm()
    {
        Debug.Log(initPosition);
        transform.position =initPosition;
        transform.localRotation =initRotation;
        transform.localScale =initLocalScale;

    }
    public void SetAllTrans()
    { 
        StartCoroutine(SetAllTransForList());  
    }

    private IEnumerator SetAllTransForList()
    {
        Debug.Log(transform.childCount);
        // Adds every current child. The list is never cleared, so calling this again appends the
        // same children a second time. The entries are Transform references, so they follow later
        // changes to those children.
        for (int i = 0; i < transform.childCount; i++)
        {
            transformschild.Add(transform.GetChild(i));
        }
        // The children are collected at once when StartCoroutine runs the method; only the end of
        // the coroutine waits for the next fixed update.
        yield return new WaitForFixedUpdate();
    }
    public void GetAllTrans()
    {
        for (int i = 0; i < transformschild.Count; i++)
        {
            // An entry is applied only when it refers to this object's own GameObject; all other
            // entries are skipped.
            if (transform.gameObject == transformschild[i].transform.gameObject)
            {
                transform.position = transformschild[i].transform.position;
                transform.localRotation = transformschild[i].transform.localRotation;
                transform.localScale = transformschild[i].transform.localScale;
            }
        }
    }

    public void recordData()
    {
        position = transform.position;
        rotate = transform.rotation;
        scale = transform.localScale;
    }

    public void recordState()
    {
       // Needs a CharacterItem on the same object; if there is none, GetComponent returns null and
       // this call throws.
       state = transform.GetComponent<CharacterItem>().GetStaus();
    }
    public void reseState()
    {
        transform.GetComponent<CharacterItem>().SetStauts(state);
    }
    /// <summary>
    /// Applies the given state without changing the stored state field.
    /// </summary>
    public void reseState(int Stauts) {
        transform.GetComponent<CharacterItem>().SetStauts (Stauts);
    }

    private void OnEnable()
    {
        
    }
}
