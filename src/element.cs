/*
 * Drives the material side panel: switching among three category panels and importing a picture as
 * a new marker. Start collects the panels and their buttons by fixed paths and opens the person
 * panel. EleChangePanel sets the global element type, shows the chosen panel, highlights its
 * button and points the ScrollRect at it; the name "ImportPicture" instead opens the import panel
 * with callback. callback builds a marker on ItemInitPartent and, when a background exists, a
 * one-fifth-scale copy under the story page's sprite object. It pairs the two in the static
 * EleEdiotrMark table that the drag scripts read.
 */
using DG.Tweening;
using MVCS;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// 素材镜头元素控制类
/// </summary>
public class element : MonoBehaviour
{
    /// <summary>
    /// 片段工厂
    /// </summary>
    Transform m_ItemInitPartent;
    /// <summary>
    /// 素材栏
    /// </summary>
    Transform m_PanelMask;
    Transform m_elementControl;
    /// <summary>
    /// 素材分类
    /// </summary>
    List<Transform> mPanelType;
    /// <summary>
    /// Same order as mPanelType (stand, shot, person), so index i of one matches index i of the
    /// other; EleChangePanel depends on this.
    /// </summary>
    List<Button> mChangePanelBtns;
    /// <summary>
    /// Static, so it is shared by every instance and read by MarkStretch, eleRotate and eleScale.
    /// The key is the editor marker and the value is its copy on the story background.
    /// </summary>
    public static Dictionary<GameObject, GameObject> EleEdiotrMark = new Dictionary<GameObject, GameObject>();
    Dictionary<string, GameObject> save2DUI = new Dictionary<string, GameObject>();
    string str = "_sw/";
    ControllerManager controller;
    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        controller = Singleton<ControllerManager>.Instance;
        mPanelType = new List<Transform>();
        // transform.Find returns null for a missing path, which would throw later when a panel is
        // shown or hidden.
        mPanelType.Add(transform.Find("PanelMask/CameraStandPanel"));
        mPanelType.Add(transform.Find("PanelMask/CameraShotPanel"));
        mPanelType.Add(transform.Find("PanelMask/PersonPanel"));

        mChangePanelBtns = new List<Button>();
        mChangePanelBtns.Add(transform.parent.Find("CameraBtn/CameraStandBtn").GetComponent<Button>());
        mChangePanelBtns.Add(transform.parent.Find("CameraBtn/CameraShotBtn").GetComponent<Button>());
        mChangePanelBtns.Add(transform.parent.Find("CameraBtn/PersonBtn").GetComponent<Button>());
        m_ItemInitPartent = GameObject.Find("ItemInitPartent").transform;
        m_PanelMask = GameObject.Find("PanelMask").transform;
        // Starts at 1 to hide every panel but the first; EleChangePanel then hides all three and
        // shows the person panel anyway.
        for (int i = 1; i < mPanelType.Count; i++)
        {
            mPanelType[i].gameObject.SetActive(false);
        }
        // Person is the default, so PublicAttribute.m_elementType starts as person.
        EleChangePanel("PersonBtn");

    }

    /// <summary>
    /// 更新
    /// </summary>
    void Update()
    {
    }

    public void EleChangePanel(string btnName)
    {
        // Each category case hides all panels, resets all buttons, then activates one index; an
        // unknown name changes nothing.
        switch (btnName)
        {
            case "CameraStandBtn":
                PublicAttribute.m_elementType = EnumController.m_elementType.cameraStand;
                // Example: "CameraShotBtn" reaches index 1, showing the shot panel and its
                // button's Image.
                for (int i = 0; i < mPanelType.Count; i++)
                {
                    mPanelType[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < mChangePanelBtns.Count; i++)
                {
                    // The active button ends with isShowLine false and its Image shown; every
                    // other button gets the reverse.
                    mChangePanelBtns[i].GetComponent<MarkEnterShow>().isShowLine = true;
                    mChangePanelBtns[i].transform.Find("Image").gameObject.Hide();
                }
                mChangePanelBtns[0].GetComponent<MarkEnterShow>().isShowLine = false;
                mChangePanelBtns[0].transform.Find("Image").gameObject.Show();
                mPanelType[0].gameObject.SetActive(true);
                // A ScrollRect scrolls only its content rect, so it must be retargeted to the
                // newly shown panel.
                m_PanelMask.GetComponent<ScrollRect>().content = mPanelType[0].GetComponent<RectTransform>();
                break;
            case "CameraShotBtn":
                PublicAttribute.m_elementType = EnumController.m_elementType.cameraShot;
                for (int i = 0; i < mPanelType.Count; i++)
                {
                    mPanelType[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < mChangePanelBtns.Count; i++)
                {
                    mChangePanelBtns[i].GetComponent<MarkEnterShow>().isShowLine = true;
                    mChangePanelBtns[i].transform.Find("Image").gameObject.Hide();
                }
                mChangePanelBtns[1].GetComponent<MarkEnterShow>().isShowLine = false;
                mChangePanelBtns[1].transform.Find("Image").gameObject.Show();
                mPanelType[1].gameObject.SetActive(true);
                m_PanelMask.GetComponent<ScrollRect>().content = mPanelType[1].GetComponent<RectTransform>();
                break;
            case "PersonBtn":
                PublicAttribute.m_elementType = EnumController.m_elementType.person;
                for (int i = 0; i < mPanelType.Count; i++)
                {
                    mPanelType[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < mChangePanelBtns.Count; i++)
                {
                    mChangePanelBtns[i].GetComponent<MarkEnterShow>().isShowLine = true;
                    mChangePanelBtns[i].transform.Find("Image").gameObject.Hide();
                }
                mChangePanelBtns[2].GetComponent<MarkEnterShow>().isShowLine = false;
                mChangePanelBtns[2].transform.Find("Image").gameObject.Show();
                mPanelType[2].gameObject.SetActive(true);
                m_PanelMask.GetComponent<ScrollRect>().content = mPanelType[2].GetComponent<RectTransform>();
                break;
            case "ImportPicture":
                // The panel is opened only when the ImportPicturePanel component is found;
                // callback runs with the chosen sprite and its path.
                ImportPicturePanel importPicturePanel = controller.view.transform.Find("mainCanvas/ImportPicturePanel").GetComponent<ImportPicturePanel>();
                if (importPicturePanel)
                {
                    importPicturePanel.showPanel(callback);
                }
                break;
        }
    }

    private void callback(Sprite sprite, string path)
    {
        // The same prefab supplies both the editor marker and its copy.
        GameObject prefab = Resources.Load<GameObject>("MarkItem");
        GameObject mark = GameObject.Instantiate(prefab);
        mark.name = "markItem";
        RectTransform markRect = mark.transform as RectTransform;
        mark.GetComponent<Image>().sprite = sprite;
        Transform parentTrans = GameObject.Find("ItemInitPartent").transform;
        // Passing false keeps the prefab's local layout instead of preserving its world position.
        mark.transform.SetParent(parentTrans, false);
        //设置素材的默认位置
        markRect.anchoredPosition = new Vector3((parentTrans as RectTransform).rect.width / 2, (parentTrans as RectTransform).rect.height / 2);
        //设置素材的大小
        markRect.sizeDelta = new Vector2(132, 80);
        (markRect.Find("Frame") as RectTransform).sizeDelta = markRect.sizeDelta;

        // Gives the new marker its control component and the EleEditor tag.
        mark.AddComponent<elementControl>();
        mark.tag = "EleEditor";

        // Runs only when the parent's Image has a sprite; the parent's name must parse as an
        // integer tab index, or int.Parse throws FormatException.
        if (parentTrans.parent.GetComponent<Image>().sprite)
        {
            int tabIndex = int.Parse(parentTrans.parent.name);
            // The tab index selects the story page at the same child index.
            Transform storyPanel = controller.view.storyGridPanel.GetChild(tabIndex);
            Transform spriteObjTrans = StoryPageControl.GetTransformByTag(storyPanel, "SpriteObj");
            //判断有无背景图，有的话才添加物体
            if (spriteObjTrans.GetComponent<Image>().sprite)
            {
                // The copy is parented without false, so it keeps its world position while it
                // takes the sprite and size of the marker.
                GameObject target = GameObject.Instantiate(prefab);
                target.name = mark.name;
                //将创建的物体添加到背景图下
                target.transform.SetParent(spriteObjTrans);

                target.GetComponent<Image>().sprite = mark.GetComponent<Image>().sprite;//设置图片资源 
                target.GetComponent<RectTransform>().sizeDelta = mark.GetComponent<RectTransform>().sizeDelta;//设置物体大小与素材大小一致
                // At one fifth scale, the copy shows at a fifth of the marker's size; eleScale
                // later writes the same sizeDelta to both.
                target.transform.localScale = Vector3.one / 5;
                // Marks the copy for aspect-preserving scaling.
                target.transform.GetComponent<MarkInitEnum>().markZoomProportion = EnumController.MarkZoomProportion.GeometricZoom;//设置等比例缩放

                //将创建出来的两个物体进行绑定
                EleEdiotrMark.Add(mark, target);

                // ElementData is added only if the prefab lacks it; it keeps the imported sprite's
                // path.
                ElementData ed = target.GetComponent<ElementData>();
                if (!ed)
                {
                    ed = target.AddComponent<ElementData>();
                }
                ed.spritePath = path;
            }
        }
    }

}
