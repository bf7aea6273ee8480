/*
 * At start, collects the child objects under a nested object named after this GameObject and hides
 * a fixed set of them by index, plus index 1 when isNan is set.
 */
using RootMotion.FinalIK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IKSetTheClothing : MonoBehaviour
{

    List<GameObject> skinList = new List<GameObject>();


    public bool isNan;
    // Use this for initialization
    void Start()
    {
        InitialList();
        InitialValue();
    }

    void InitialList()
    {
        // Looks for a child with this object's name, then that child's child of the same name;
        // Find returns null if either is missing.
        GameObject clerk = transform.Find(gameObject.name + "/" + gameObject.name).gameObject;
        for (int i = 0; i < clerk.transform.childCount; i++)
        {
            skinList.Add(clerk.transform.GetChild(i).gameObject);
        }
    }

    void InitialValue()
    {
        if (isNan)
        {
            skinList[1].SetActive(false);
        }
        // Fixed indices, so the object needs at least nine children in hierarchy order.
        skinList[4].SetActive(false);
        skinList[5].SetActive(false);
        skinList[8].SetActive(false);
        skinList[8].SetActive(false);
        skinList[8].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
