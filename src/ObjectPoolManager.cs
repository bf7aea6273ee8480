/*
 * Stores itself in the static instance during Awake and, in Start, builds one ObjectPool per
 * inspector entry, keyed by the prefab's name; callers fetch objects by that name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 所有对象池
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{

    public static ObjectPoolManager instance;

    public ObjectPoolInfo[] ObjectPoolInfos;

    public Dictionary<string, ObjectPool> objectPools;

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The dictionary exists only from Start on, so a GetGameObject call made earlier finds it
        // null.
        objectPools = new Dictionary<string, ObjectPool>();
        for (int i = 0; i < ObjectPoolInfos.Length; i++)
        {
            CreateObjectPool(ObjectPoolInfos[i].obj, ObjectPoolInfos[i].initPoolSize, ObjectPoolInfos[i].isAutoGrow);
        }
    }

    void CreateObjectPool(GameObject _obj, int _initPoolSize, bool _isAutoGrow)
    {
        // 如果池子已经存在了，返回
        if (objectPools.ContainsKey(_obj.name))
        {
            return;
        }
        ObjectPool op = new ObjectPool(_obj, _initPoolSize, _isAutoGrow);
        // 字典
        objectPools.Add(_obj.name, op);
    }

    // 展示的时候，直接找
    public GameObject GetGameObject(string ObjName)
    {
        // The indexer throws KeyNotFoundException for a name that has no pool.
        return objectPools[ObjName].GetGameObject();
    }

}
