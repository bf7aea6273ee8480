// The project's copy of the uGUI "TreeViewControl" asset, kept beside its TreeViewData (so it is built with src,
// not with the stand-ins): builds one row per data entry under "Tree/TreeItems", shows the children of
// expanded rows, and reports row clicks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreeViewControl : MonoBehaviour
{
    // Row template as the scene would give it; without one a row is "TreeViewButton" (Button) holding
    // "TreeViewText" (Text).
    public GameObject Template;
    public List<TreeViewData> Data = new List<TreeViewData>();
    public float ItemHeight = 24f;
    public float ChildIndent = 20f;

    public event Action<GameObject> ClickItemEvent;

    private readonly List<GameObject> mItems = new List<GameObject>();
    private readonly HashSet<int> mExpanded = new HashSet<int>();

    private Transform TreeItems
    {
        get
        {
            Transform items = transform.Find("Tree/TreeItems");
            if (items == null)
            {
                Transform tree = transform.Find("Tree") ?? NewUI("Tree", transform).transform;
                items = NewUI("TreeItems", tree).transform;
            }
            return items;
        }
    }

    public void GenerateTreeView()
    {
        foreach (GameObject old in mItems)
        {
            Destroy(old);
        }
        mItems.Clear();
        mExpanded.Clear();
        Transform parent = TreeItems;
        for (int i = 0; i < Data.Count; i++)
        {
            GameObject item = Template != null ? Instantiate(Template) : CreateDefaultItem();
            item.name = Data[i].Name;
            item.transform.SetParent(parent, false);
            item.SetActive(true);
            Transform label = item.transform.Find("TreeViewButton/TreeViewText");
            if (label != null && label.GetComponent<Text>() != null)
            {
                label.GetComponent<Text>().text = Data[i].Name;
            }
            Transform button = item.transform.Find("TreeViewButton");
            if (button != null && button.GetComponent<Button>() != null)
            {
                int index = i;
                button.GetComponent<Button>().onClick.AddListener(() => OnItemClicked(index));
            }
            mItems.Add(item);
        }
    }

    // Shows the top-level rows and the children of expanded rows, stacked from the top.
    public void RefreshTreeView()
    {
        float y = 0f;
        for (int i = 0; i < mItems.Count; i++)
        {
            int depth = Depth(i);
            bool visible = depth >= 0;
            mItems[i].SetActive(visible);
            if (visible)
            {
                mItems[i].transform.localPosition = new Vector3(depth * ChildIndent, -y, 0f);
                y += ItemHeight;
            }
        }
    }

    // The depth of a visible row, or -1 when one of its ancestors is collapsed.
    private int Depth(int index)
    {
        int depth = 0;
        for (int p = Data[index].ParentID; p >= 0 && p < Data.Count; p = Data[p].ParentID)
        {
            if (!mExpanded.Contains(p))
            {
                return -1;
            }
            depth++;
        }
        return depth;
    }

    private void OnItemClicked(int index)
    {
        if (!mExpanded.Remove(index))
        {
            mExpanded.Add(index);
        }
        RefreshTreeView();
        if (ClickItemEvent != null)
        {
            ClickItemEvent(mItems[index]);
        }
    }

    private GameObject CreateDefaultItem()
    {
        GameObject item = NewUI("Item", null);
        GameObject button = NewUI("TreeViewButton", item.transform);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        NewUI("TreeViewText", button.transform).AddComponent<Text>();
        return item;
    }

    private static GameObject NewUI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }
}
