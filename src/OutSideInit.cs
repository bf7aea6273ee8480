/*
 * Gathers the double-click buttons of every tree row after the first under a fixed path. Each
 * button is renamed to its list index and given a click listener that parses that name back into
 * the index.
 */
using System.Collections.Generic;
using Manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 构造物模型外挂视图初始化
/// </summary>
public class OutSideInit : MonoBehaviour {

    private ModelItemPanel m_ModelItemPanel;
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

    private List<DoubleClikeButton> m_OutSideView = new List<DoubleClikeButton>();

    // Use this for initialization
    void Start ()
    {
        Transform FacilityModelOut = transform.Find("Scroll View_Search"
            + "/Viewport/Content/TreeScrollView/Viewport/TreeView/Tree/TreeItems");

        // Row 0 is skipped, so row 1 becomes list index 0 and is renamed "0".
        for (int i = 1; i < FacilityModelOut.childCount; i++)
        {
            m_OutSideView.Add(FacilityModelOut.GetChild(i).Find("TreeViewButton").GetComponent<DoubleClikeButton>());
        }
        for (int i = 0; i < m_OutSideView.Count; i++)
        {
            GameObject itemGo = m_OutSideView[i].gameObject;
            itemGo.name = i.ToString();
            m_OutSideView[i].onClick.AddListener(()=>
            {
                // The name is read at click time, so a later rename changes the result, and a
                // non-numeric name makes int.Parse throw.
                int index = int.Parse(itemGo.name);
            });
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
