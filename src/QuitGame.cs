/*
 * Flattens the object pool: children of each pool child named BindPartent move up to the pool
 * itself, then those emptied BindPartent objects are destroyed immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuitGame : MonoSingleton<QuitGame>
{
    Transform ObjectPool;
    public Transform m_ObjectPool
    {
        get
        {
            // Found by name once and cached; if no active object is named ObjectPool,
            // GameObject.Find returns null and reading transform throws.
            if (!ObjectPool)
            {
                ObjectPool = GameObject.Find("ObjectPool").transform;
            }
            return ObjectPool;
        }
    }
    List<GameObject> m_ClearBindPartent = new List<GameObject>();
    List<GameObject> m_BindItemSetPartent = new List<GameObject>();
    void Awake()
    {
    }
    public void QuitSaveData()
    {
        // Objects are gathered into lists first, because reparenting or destroying while walking
        // the pool's children would change the collection being iterated.
        m_BindItemSetPartent.Clear();
        m_ClearBindPartent.Clear();
        foreach (Transform parent in m_ObjectPool)
        {
            if (parent.name == "BindPartent")
            {
                if (parent.transform.childCount != 0)
                {
                    foreach (Transform child in parent)
                    {
                        m_BindItemSetPartent.Add(child.gameObject);
                    }
                }
                m_ClearBindPartent.Add(parent.gameObject);
            }
        }
        for (int i = 0; i < m_BindItemSetPartent.Count; i++)
        {
            m_BindItemSetPartent[i].transform.SetParent(m_ObjectPool);
            Debug.Log("m_BindItem:" + m_BindItemSetPartent[i].transform.name);
        }
        for (int i = 0; i < m_ClearBindPartent.Count; i++)
        {

            Debug.Log("m_Clear:" + m_ClearBindPartent[i].name);
            DestroyImmediate(m_ClearBindPartent[i]);
        }
    }
}
