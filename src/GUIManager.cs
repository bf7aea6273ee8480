/*
 * Instantiates UI panel prefabs from Resources under the scene object named UIRoot and stretches
 * each one to fill it. It keeps the live instances in a static dictionary keyed by the load name,
 * so UnLoadUIPanel can destroy them by that same name. The root is found once and cached, and
 * SetResolution writes to its CanvasScaler.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUIManager {

    /// <summary>
    /// Keys are the Resources paths given to LoadUIPanel. Loading the same name twice without
    /// unloading in between makes Dictionary.Add throw.
    /// </summary>
    private static Dictionary<string, GameObject> mUIPanelDict = new Dictionary<string,GameObject>();

    private static GameObject privateUIRoot;
    public static GameObject mUIRoot
    {
        get
        {
            // Unity's null check also treats a destroyed object as null, so the root is searched
            // for again after it has been destroyed.
            if (privateUIRoot == null)
            {
                privateUIRoot = GameObject.Find("UIRoot");
            }
            return privateUIRoot;
        }
    }
    
    public static GameObject LoadUIPanel(string panelName)
    {
        GameObject uiLoginPanel =Resources.Load<GameObject>(panelName);
        GameObject goLoginPanel = GameObject.Instantiate(uiLoginPanel);
        RectTransform loginRect = goLoginPanel.transform as RectTransform;
        loginRect.SetParent(mUIRoot.transform,false);
        // Zero offsets together with anchors spanning 0 to 1 make the panel fill its parent
        // exactly.
        loginRect.offsetMin = Vector2.zero;
        loginRect.offsetMax = Vector2.zero;
        loginRect.anchoredPosition3D = Vector3.zero;
        loginRect.anchorMin = Vector2.zero;
        loginRect.anchorMax = Vector2.one;  
        mUIPanelDict.Add(panelName,goLoginPanel);
        return goLoginPanel;

    }

    public static void UnLoadUIPanel(string panelName)
    {
        if (mUIPanelDict.ContainsKey(panelName))
        {
            GameObject.Destroy(mUIPanelDict[panelName]);
            mUIPanelDict.Remove(panelName);
        }
    }

    /// <summary>
    /// CanvasScaler matches width at 0 and height at 1.
    /// </summary>
    public static void SetResolution(float width,float height,int matchWidthOrHeight)
    {
        CanvasScaler acanvas = mUIRoot.GetComponent<CanvasScaler>();
        acanvas.referenceResolution = new Vector2(width,height); ;
        acanvas.matchWidthOrHeight = matchWidthOrHeight;
    }
	
}
