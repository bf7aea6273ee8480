/*
 * Pools clones of one prefab, using each clone's active flag as its only in-use marker. The
 * constructor pre-creates inactive clones, GetGameObject hands out the first inactive one after
 * activating it, and a caller returns an object by deactivating it.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 单个对象池
/// </summary>
public class ObjectPool
{
    // 对象池 
    public GameObject poolObj;

    // 池里的对象 （GameObject）
    private List<GameObject> poolObjs;

    // 对象池是否扩充
    public bool isAutoGrow;

    public ObjectPool(GameObject _obj, int _initPoolSize, bool _isAutoGrow)
    {
        poolObjs = new List<GameObject>();
        poolObj = _obj;
        isAutoGrow = _isAutoGrow;

        // 创建 初始化的对象池大小
        for (int i = 0; i < _initPoolSize; i++)
        {
            GameObject go = GameObject.Instantiate(poolObj);
            go.SetActive(false);
            poolObjs.Add(go);
        }
    }

    public GameObject GetGameObject()
    {
        // Linear scan, so the earliest-created inactive clone is reused first.
        for (int i = 0; i < poolObjs.Count; i++)
        {
            if (!poolObjs[i].activeSelf)
            {
                poolObjs[i].SetActive(true);
                return poolObjs[i];
            }
        }

        if (isAutoGrow)
        {
            // 克隆一个
            // 扩充之后返回的对象，是激活状态的
            GameObject go = GameObject.Instantiate(poolObj);
            poolObjs.Add(go);
            return go;
        }

        // Null when every clone is active and growth is off.
        return null;
    }
}
