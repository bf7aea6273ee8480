/*
 * Makes a storyboard thumbnail clickable. A single click loads its picture into the story editor
 * and reveals only the marks registered for this thumbnail. A double click saves the storyboard
 * and opens the 3D page for the picture's record when that record has a 3D scene path. The
 * thumbnail's great-grandparent is treated as the row: its name is the numeric record ID, and its
 * sibling index is written into the editor's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVCS; 
using UnityEngine.EventSystems;
using System;

public class elementStorySelcted : MonoBehaviour {
    RectTransform rt;
    /// <summary>
    /// 物体与鼠标的偏移量
    /// </summary>
    Vector3 offset;
    /// <summary>
    /// 物体的父物体
    /// </summary>
    Transform previousPar;
    /// <summary>
    /// 存储UI对象的面板
    /// </summary>
    Transform panel;
    /// <summary>
    /// 绑定图片的色板
    /// </summary>
    Image ima;

    bool isEnterBeginDrag;
    bool isEnterEndDrag;

    GameObject m_DragItem;
   
    Vector2 mousePosInGridPanel;

    RectTransform cavs;
    Transform mRootTrans;
    ControllerManager controller;
    void Awake()
    {
        controller = ControllerManager.Instance;
        // The great-grandparent is the storyboard row, which WaitToReturn and InsertItemNoWord
        // also rely on.
        mRootTrans = transform.parent.parent.parent;
    }
    // Use this for initialization
    public void Start()
    {
        cavs = controller.view.transform.Find("mainCanvas") as RectTransform;
        //获取image 
        ima = GetComponent<Image>();
        //得到拖拽对象初始的RectTransform 
        rt = transform.parent as RectTransform;
        //我这里是随便绑定一个面板  
        panel = FindObjectOfType<UIDragPanel>().transform;
        //得到物体本身的父对象  
        previousPar = transform.parent; 
        // Adds the double-click component only when it is missing, so a second one is never
        // attached.
        if(!GetComponent<DoubleClikeButton>())
        {
            gameObject.AddComponent<DoubleClikeButton>();
        } 
        DoubleClikeButton clikeButton =  gameObject.GetComponent<DoubleClikeButton>();
        clikeButton.onClick.AddListener(elementStortyAlatasEditor);
        clikeButton.OnDoubleClick.AddListener(()=> {
            doubleClick();
        });

    } 
    // Update is called once per frame
    void Update()
    { 
    } 
    private void doubleClick()
    {
        GameObject currentGameObj = EventSystem.current.currentSelectedGameObject;
        // Double clicks on a thumbnail without a sprite are ignored.
        if (currentGameObj.GetComponent<Image>().sprite == null)
            return;
        string Id = transform.parent.parent.parent.transform.name ;

        if (StoryBoardPanel.m_rightClickPanel.activeInHierarchy)
        {
            StoryBoardPanel.m_rightClickPanel.SetActive(false);
        }
        
        // The row's name must parse as a long; it is the record ID looked up in the model.
        DB_SigPictrureBean spbean = controller.mode.SelectSigPictureFromID(long.Parse(Id));
        
        var XsenPath = spbean.scene_path_3d;   

        // Without a 3D scene path, nothing is saved and the view stays as it is.
        if (string.IsNullOrEmpty(XsenPath))
            return;
        // The storyboard is saved before leaving, then the dendrogram is shown and WaitToReturn
        // switches pages.
        controller.storyBoardCommon.SaveStoryBoardData();
        controller.view.projectPanel.SetDendrogram(true);
        WaitToReturn(Id);
    }

    void WaitToReturn(string Id)
    {
        if (StoryBoardPanel.m_rightClickPanel.activeInHierarchy)
        {
            StoryBoardPanel.m_rightClickPanel.SetActive(false);
        }

        // Clears the storyboard-panel flag before passing the ID to Return3DPage.
        PublicAttribute.isStoryBoardPanel = false;

        controller.controllerCommon.Return3DPage(Id);
    }
    /// <summary>
    /// 故事板编辑器方法
    /// </summary>
    public void elementStortyAlatasEditor()
    { 
        GameObject currentGameObj = EventSystem.current.currentSelectedGameObject;
        // Stored even when null, so the panel's selection always follows the latest click.
        controller.view.storyBoardPanel.m_SelectGameObj = currentGameObj;
        if (currentGameObj != null && currentGameObj.GetComponent<Image>().sprite != null)
        { 
            // ElementMarkInit parses this index back to find the matching thumbnail in the grid or
            // the shoot list.
            controller.view.mStoryEdior.name = currentGameObj.transform.parent.parent.parent.GetSiblingIndex().ToString();
            //传值               
            controller.view.mStoryEdior.GetComponent<Image>().sprite = currentGameObj.GetComponent<Image>().sprite;

            //显示对应的镜头标识                 
            if (controller.view.mStoryEdior.transform.GetChild(0).childCount != 0)
            {

                // All marks in the editor are hidden first, so marks from a previously selected
                // thumbnail do not stay visible.
                foreach (Transform itemChild in controller.view.mStoryEdior.transform.GetChild(0))
                {

                    itemChild.gameObject.SetActive(false);

                }

            }

            if (currentGameObj.transform.childCount != 0)
            {

                foreach (Transform item in currentGameObj.transform)
                {

                    // Each child of this thumbnail is compared with the clone values in
                    // element.EleEdiotrMark, and every match reactivates its editor mark. The scan
                    // costs the number of children times the number of pairs.
                    foreach (var item1 in element.EleEdiotrMark)
                    {

                        if (item1.Value.Equals(item.gameObject))
                        {

                            var itemCreate = item1.Key;

                            itemCreate.SetActive(true);

                        }

                    }

                }

            }

        }

    }
    /// <summary>
    /// 打开或关闭Roll面板
    /// </summary>
    private void CloseOrOpenRollPanel(bool isOpen)
    {
        // Sets the panel and each of its direct children to the same state; deeper descendants
        // keep their own state.
        MonoSingleton<CommonVariable>.Instance.m_RollPanel.SetActive(isOpen);
        foreach (Transform item in MonoSingleton<CommonVariable>.Instance.m_RollPanel.transform)
        {
            item.gameObject.SetActive(isOpen);
        }
    }
    /// <summary>
    /// 插入分镜时分镜非空，拖拽分镜时
    /// </summary>
    /// <param name="index"></param>
    void InsertDragItemContainsWord(int index)
    {
        if (m_DragItem)
        {
            Destroy(m_DragItem);
        }

    }
    /// <summary>
    /// 插入分镜时分镜为空，拖拽分镜时
    /// </summary>
    /// <param name="index"></param>
    void InsertItemNoWord(int index)
    {
        //不管是什么情况，都停止显示m_DragItem，将拖动列表中的顺序修改

        if (m_DragItem)
        {
            Destroy(m_DragItem);
        }
        // After the floating copy is removed, the whole row moves to the given index among its
        // siblings.
        transform.parent.parent.parent.SetSiblingIndex(index);
    }
    void InsertQuickPicturePos()
    {

    }
    private void ExChangeQuickPicture(StoryboardItem rootItem, StoryboardItem goItem)
    {
    }
}
