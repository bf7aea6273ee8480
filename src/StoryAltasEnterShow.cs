/*
 * Highlights the editable fields of one storyboard item while the pointer is over any part of it.
 * Each enter or exit event climbs to the nearest StoryAltasItemFlag ancestor and treats it as the
 * item root. On enter, every InputField under that root except "MirrorText" is tinted with the
 * panel's ClickTure color; on exit, they are reset to white. The tinting is skipped when the root
 * is StoryBoardPanel.NowSelectGameObj, or when it is msherTrans and its "SpriteObj" image has the
 * grey tint.
 */
using MVCS;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StoryAltasEnterShow : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{            
    
    #region	字段
    bool isEnterLine;
   


    private float MirrorHeight;
    private float MirrorWidth;
    private RectTransform Mirror;

    private Color mOriColor;
    private Color mInputColor;
    private Color mEnterColor;
    private Color mExitColor;

    #endregion

    #region 属性
    public bool IsEnterLine;

    ControllerManager controller;
    #endregion

    #region mono

    void Awake()
    {
        controller = MVCS.Singleton<ControllerManager>.Instance;
    }

    /// <summary>
    /// 当鼠标进入时响应的事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // GetComponentInParent also checks this object itself, so the item root may be this
        // object.
        Transform parentTarget = transform.GetComponentInParent<StoryAltasItemFlag>().transform;
        Transform[] allInputfield = parentTarget.GetComponentsInChildren<Transform>();
        // This MirrorText tint runs before the early returns below, so it also applies to a
        // selected or greyed item.
        if (gameObject.name=="MirrorText")
        {
            parentTarget.Find("MirrorNumber/MirrorText").GetComponent<Image>().color = controller.view.storyBoardPanel.ClickTure;
        }
        //如果是当前已选中的对象进入的话就退出该方法
        if (StoryBoardPanel.NowSelectGameObj && StoryBoardPanel.NowSelectGameObj== parentTarget.gameObject)
        {
            return;
        }
        // When the item is msherTrans and its SpriteObj image is grey (176,176,176 at alpha 160,
        // out of 255), hovering changes no field colors.
        if (StoryBoardPanel.msherTrans && StoryBoardPanel.msherTrans == parentTarget.gameObject&&
            controller.controllerCommon.GetTransformByTag(parentTarget, "SpriteObj").GetComponent<Image>().color == new Color(176/255f,176/255f,176/255f,160/255f))
        {
            return;
        }
        // GetComponentsInChildren includes parentTarget itself, so the root is tinted too if it
        // has an InputField; MirrorText is excluded here because it is handled above.
        for (int j = 0; j < allInputfield.Length; j++)
        {
            //判断是否是可编辑的inputfiled
            if (allInputfield[j].GetComponent<InputField>()&&allInputfield[j].name!="MirrorText")
            {
                allInputfield[j].GetComponent<Image>().color = controller.view.storyBoardPanel.ClickTure;
            }
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        Transform parentTarget = transform.GetComponentInParent<StoryAltasItemFlag>().transform;


        if (gameObject.name == "MirrorText")
        {
            // mInputColor is set in Start with zero alpha, so MirrorText's image becomes fully
            // transparent on exit.
            parentTarget.Find("MirrorNumber/MirrorText").GetComponent<Image>().color = mInputColor;
        }
        if (StoryBoardPanel.NowSelectGameObj&& StoryBoardPanel.NowSelectGameObj == parentTarget.gameObject)
        {
            return;
        }
        if (StoryBoardPanel.msherTrans && StoryBoardPanel.msherTrans == parentTarget.gameObject &&
            controller.controllerCommon.GetTransformByTag(parentTarget, "SpriteObj").GetComponent<Image>().color == new Color(176 / 255f, 176 / 255f, 176 / 255f, 160 / 255f))
        {
            return;
        }
        Transform[] allInputfield = parentTarget.GetComponentsInChildren<Transform>();
        for (int j = 0; j < allInputfield.Length; j++)
        {
            if (allInputfield[j].GetComponent<InputField>()&&allInputfield[j].name!="MirrorText")
            {
                // Fields are reset to plain white, not to the color they had before the pointer
                // entered.
                allInputfield[j].GetComponent<Image>().color = Color.white;
            }
        }
    }

    void Start ()
    {
        mInputColor = new Color(0,0, 239 / 255f, 0f);
    }

    void Update ()
    {
    }

    #endregion

}
