/*
 * Maps string keys to Unity objects for lookup at runtime. The serialized data list holds the
 * pairs, and OnAfterDeserialize rebuilds from it the dictionary that Get, GetObject and GetKeys
 * read. The comparer orders entries by key using ordinal comparison.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ReferenceCollectorData
{
	public string key;
	public UnityEngine.Object gameObject;
}

public class ReferenceCollectorDataComparer : IComparer<ReferenceCollectorData>
{
	public int Compare(ReferenceCollectorData x, ReferenceCollectorData y)
	{
		return string.Compare(x.key, y.key, StringComparison.Ordinal);
	}
}

public class ReferenceCollector : MonoBehaviour, ISerializationCallbackReceiver
{
	public List<ReferenceCollectorData> data = new List<ReferenceCollectorData>();

	private readonly Dictionary<string, UnityEngine.Object> dict = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Returns null both when the key is missing and when the stored object is not a T.
	/// </summary>
	public T Get<T>(string key) where T : class
	{
		UnityEngine.Object UnityGameObject;
		if (!this.dict.TryGetValue(key, out UnityGameObject))
		{
			return null;
		}
		return UnityGameObject as T;
	}

	public List<string> GetKeys()
	{
		List<string> objList = new List<string>();
		// Keys come out in dictionary enumeration order, not in list order.
		foreach (var key in this.dict.Keys)
		{
			objList.Add(key.ToString());
		}
		return objList;
	}

	public UnityEngine.Object GetObject(string key)
	{
		UnityEngine.Object UnityGameObject;
		if (!this.dict.TryGetValue(key, out UnityGameObject))
		{
			return null;
		}
		return UnityGameObject;
	}

	public void OnBeforeSerialize()
	{
	}

	public void OnAfterDeserialize()
	{
		this.dict.Clear();
		// On duplicate keys the first entry in the list wins; later ones are left out of the
		// dictionary but stay in data.
		foreach (ReferenceCollectorData item in this.data)
		{
			if (!this.dict.ContainsKey(item.key))
			{
				this.dict.Add(item.key, item.gameObject);
			}
		}
	}
}
