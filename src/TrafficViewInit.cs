/*
 * Collects the double-click buttons of the traffic model tree rows after the first. Each button is
 * renamed to its list index and given a click listener that parses that name back into the index.
 */
using System.Collections.Generic;
using Manager;
using UnityEngine;
using UnityEngine.UI;
//交通设施模型
public class TrafficViewInit : MonoBehaviour
{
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

    //公共交通
    private List<DoubleClikeButton> m_PublicTraffic = new List<DoubleClikeButton>();

    // Use this for initialization
    void Start ()
    {
        //初始化节点获取
        Transform FacilityModelInside = transform.Find("Scroll View_Search"
            + "/Viewport/Content/TreeView/Viewport/Content/Tree/TreeItems");

        // Row 0 is skipped. With 6 rows, rows 1 to 5 become list entries 0 to 4.
        for (int i = 1; i < FacilityModelInside.childCount; i++)
        {
            m_PublicTraffic.Add(FacilityModelInside.GetChild(i).Find("TreeViewButton").
                GetComponent<DoubleClikeButton>());
        }

        for (int i = 0; i < m_PublicTraffic.Count; i++)
        {
            // Each pass declares a new itemGo, so every listener captures its own button rather
            // than the last one.
            GameObject itemGo = m_PublicTraffic[i].gameObject;
            itemGo.name = i.ToString();
            m_PublicTraffic[i].onClick.AddListener(() =>
              {
                  int index = int.Parse(itemGo.name);
              });
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
