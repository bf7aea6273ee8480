using System;
using UnityEngine;

/// <summary>Inspector settings of one pool of ObjectPoolManager.</summary>
[Serializable]
public class ObjectPoolInfo
{
    public GameObject obj;
    public int initPoolSize;
    public bool isAutoGrow;
}
