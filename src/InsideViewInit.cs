/*
 * Collects the double-click buttons under a fixed tree path into two lists. Each button is renamed
 * to its position in its list and gets a click listener that parses that name back into an index.
 * The first list takes rows from index 1 up to four rows before the end, and the second takes rows
 * from index 13 on.
 */
using System.Collections.Generic;
using Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 构造物模型内外挂视图初始化
/// </summary>
public class InsideViewInit : MonoBehaviour
{
    private ModelItemPanel m_ModelItemPanel;
    /// <summary>
    /// Finds a ModelItemPanel in the scene on first use and caches it. Unity's object truth test
    /// treats a destroyed panel as missing, so it is looked up again.
    /// </summary>
    private ModelItemPanel ModelItemPanel
    {
        get
        {
            if (!m_ModelItemPanel)
            {
                m_ModelItemPanel = FindObjectOfType<ModelItemPanel>();
            }
            return m_ModelItemPanel;
        }
    }

    private List<DoubleClikeButton> m_InsideView = new List<DoubleClikeButton>();
    //公共交通
    private List<DoubleClikeButton> m_PubiclView = new List<DoubleClikeButton>();

    // Use this for initialization
    void Start ()
    {

        Transform FacilityModelInside = transform.Find("Scroll View_Search"
            + "/Viewport/Content/TreeView/Viewport/Content/Tree/TreeItems");


        // With 16 rows, this loop takes rows 1 to 12 and the next loop takes rows 13 to 15. Row 0
        // is never taken.
        for (int i = 1; i < FacilityModelInside.childCount - 3; i++)
        {
            m_InsideView.Add(FacilityModelInside.GetChild(i).Find("TreeViewButton").
                GetComponent<DoubleClikeButton>());
        }
        for (int i = 13; i < FacilityModelInside.childCount; i++)
        {
            m_PubiclView.Add(FacilityModelInside.GetChild(i).Find("TreeViewButton").
                GetComponent<DoubleClikeButton>());
        }


        for (int i = 0; i < m_InsideView.Count; i++)
        {
            GameObject itemGo = m_InsideView[i].gameObject;
            itemGo.name = i.ToString();
            m_InsideView[i].onClick.AddListener(() =>
            {
                int index = int.Parse(itemGo.name);
            });
        }


        for (int i = 0; i < m_PubiclView.Count; i++)
        {
            GameObject itemGo = m_PubiclView[i].gameObject;
            itemGo.name = i.ToString();
            m_PubiclView[i].onClick.AddListener(() =>
            {
                int index = int.Parse(itemGo.name);
            });
        }

    }

 
	
	// Update is called once per frame
	void Update () {
		
	}
}
