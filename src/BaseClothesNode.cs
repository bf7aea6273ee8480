/*
 * Base for a clothing slot node under a character. When its BaseClothes calls OnBegin, the node
 * finds the body model root and the subclass Init collects its ClothesMessage pieces plus the body
 * model parts that HideNode and ShowNode switch together.
 */
using System;
using System.Collections.Generic;
using MVCS;
using UnityEngine;

public abstract class BaseClothesNode : MonoBehaviour
{
    public List<ClothesMessage> clothesList = new List<ClothesMessage>();

    protected Transform mNodeRoot;

    ControllerManager controller;

    public void OnBegin()
    {
        controller = Singleton<ControllerManager>.Instance;
        string rootName = transform.parent.name;
        // Finds, under the parent, a child with the parent's own name and then that child's child
        // named "model:" plus the same name. Find returns null if the path is missing.
        mNodeRoot = transform.parent.Find(rootName + "/model:" + rootName);
        this.Init();
    }

    protected abstract void Init();

    protected List<GameObject> mNodeList = new List<GameObject>();

    /// <summary>
    /// Adds every child's ClothesMessage without checks, so a child lacking one adds null and a
    /// repeated call adds duplicates.
    /// </summary>
    public void ClothesAdd()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            clothesList.Add(transform.GetChild(i).GetComponent<ClothesMessage>());
        }
    }

    public void SetClotesAdd(List<ClothesMessage> clothes)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            clothes.Add(transform.GetChild(i).GetComponent<ClothesMessage>());
        }
    }

    public void ClothesAddObj()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            clothesList.Add(transform.GetChild(i).GetComponent<ClothesMessage>());
        }
    }


    public void HideNode()
    {
        mNodeList.ForEach(nodeGo => nodeGo.Hide());
    }

    public void ShowNode()
    {
        mNodeList.ForEach(nodeGo => nodeGo.Show());
    }

    /// <summary>
    /// Skips null or destroyed objects and ones already in the list.
    /// </summary>
    public void AddItemToList(GameObject itemGo)
    {
        if (itemGo && !mNodeList.Contains(itemGo))
        {
            mNodeList.Add(itemGo);
        }
    }
}
