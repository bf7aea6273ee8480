/*
 * Keeps a list of this object's direct children and a parallel list of their Outline components.
 * Both lists are built once in Start, so each setter can address one child by the same index and
 * single it out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using MVCS;
using cakeslice;

public class SpinBall : MonoBehaviour
{
    private bool mIsSpecial = false;
    private List<GameObject> mSpinList = new List<GameObject>();

    private List<Outline> mOutlineList = new List<Outline>();

    private void Start()
    {
        mIsSpecial = true;
        for (int i = 0; i < transform.childCount; i++)
        {
            mSpinList.Add(transform.GetChild(i).gameObject);
            
            mOutlineList.Add(mSpinList[i].GetComponent<Outline>());
        }
    }

    void Update()
    {
       
    }

    /// <summary>
    /// Sets eraseRenderer to true on every outline, then to false on the indexed one only when
    /// isErase is true. An index at or past the count leaves all of them erased.
    /// </summary>
    public void SetOutlineList(int value, bool isErase = true)
    {
        for (int i = 0; i < mOutlineList.Count; i++)
        {
            mOutlineList[i].eraseRenderer = true;
        }
       
            if (isErase)
            {
                if (value < mOutlineList.Count)
                {
                    mOutlineList[value].eraseRenderer = false;
                }
            }
        
    }

    /// <summary>
    /// With isSpin true every child is activated. With false, all children are deactivated and then
    /// only the indexed child is reactivated, provided the index is below the count.
    /// </summary>
    public void SetSpinList(int value, bool isSpin = false)
    {
        for (int i = 0; i < mSpinList.Count; i++)
        {
            mSpinList[i].SetActive(isSpin);
        }
        if (!isSpin)
        {
            if (value < mSpinList.Count)
            {
                mSpinList[value].SetActive(true);
            }
        }
    }

    public void SpecialSpinList(int value, bool isSpin = false)
    {
    }
}
