/*
 * Detects a double click on this object's collider. On a double click over a character, it opens
 * the double-click panel and frames the character with the UI camera. OnMouseDown stamps the time
 * only when no click is pending, the first OnMouseUp just arms oneClick, and Update disarms it
 * once the delay has passed while the cursor hovers; a release while armed is the double click.
 * CharacterHome runs the same panel and camera setup for the toolbar's current selection.
 */
using UnityEngine.Events;
using UnityEngine;
using Manager;

public class DoubleClickPerson : MonoBehaviour
{
    /// <summary>
    /// Time of the press that started the current pair; it is not updated while a click is pending,
    /// so the window is measured from the first press.
    /// </summary>
    private float firestClickTime; 
    private bool oneClick; 
    private float delay = 0.25f; 
    /// <summary>
    /// Update only disarms a pending click while the cursor is over the object.
    /// </summary>
    private bool isHover;

    public UnityEvent Listener;
    Transform UICamera;
    private UIRootManager UIRootManager;
    Transform m_UICamrea
    {
        get
        {
            if (!UICamera)
            {
                UICamera = GameObject.Find("UICamera").transform;
            }
            return UICamera;
        }
    }
    UIRootManager m_UIRootManager
    {
        get
        {
            if (!UIRootManager)
            {
                UIRootManager = GameObject.Find("UIRoot").GetComponent<UIRootManager>();
            }
            return UIRootManager;
        }
    }
    void OnMouseEnter()
    {
        isHover = true;
    }

    void OnMouseExit()
    {
        isHover = false;
    }

    void Update()
    {
       
        // Example: a press at 1.00 s and release at 1.05 s arm the flag, and a second press at
        // 1.15 s with release at 1.20 s counts as a double click. A second press after 1.25 s
        // finds the flag already cleared and starts a new pair.
        if (isHover && Time.time - firestClickTime > delay)
        {
            oneClick = false;
        }
    }

    void OnMouseDown()
    {
        if (!oneClick)
        {
            firestClickTime = Time.time;
        }
    }

    void OnMouseUp()
    {
        // A first release, a release over UGUI, or the CustomAction mode only arm the flag and
        // stop, so in the last two cases no double click fires for this release.
        if (!oneClick || ToolUtils.IsClickUGUI() || MonoSingleton<GameManager>.Instance.mOperatingType == OperatingType.CustomAction)
        {
            oneClick = true;
            return;
        }
        if (oneClick)
        {
            // Setup runs only if the panel is not already open; Listener still fires in both
            // cases.
            if (!MonoSingleton<PreView>.Instance.m_doubleClickPanel.activeSelf)
            {
                MonoSingleton<PreView>.Instance.m_doubleClickPanel.SetActive(true);
                bool isClickUGUI = MonoSingleton<GameManager>.Instance.IsClickUGUI();
                if ((GetComponentInParent<ItemFlag>().gameObject.tag.Equals("Charactor") && !isClickUGUI))
                {
                    MonoSingleton<GameManager>.Instance.isShowIcon = false;
                    // Moves the character and all its descendants to the "UICamera" layer.
                    ChangeLayer(GetComponentInParent<ItemFlag>().transform, "UICamera");
                    Transform m_Selected = GetComponentInParent<ItemFlag>().transform;
                    MonoSingleton<PreView>.Instance.m_doubleClickPanel.GetComponent<CharacterSettingPanel>().InitClothesPanel(m_Selected.GetComponent<BaseClothes>());
                    m_UICamrea.GetComponent<UICameraScrollController>().mSelectTrans = m_Selected;
                    Vector3 pos = m_Selected.position;
                    // The UI camera is placed 5.118272 units along the character's forward axis
                    // and raised 0.8664477 units. It is then turned toward the character at its
                    // own height, so it looks horizontally.
                    pos = m_Selected.position + m_Selected.forward * 5.118272f;
                    pos.y += 0.8664477f;
                    m_UICamrea.position = pos;
                    m_UICamrea.LookAt(new Vector3(m_Selected.position.x, m_UICamrea.position.y, m_Selected.position.z));
          
                    //　高亮和射线处理
                    BaseItem selectItem = m_Selected.GetComponent<BaseItem>();
                    MonoSingleton<GameManager>.Instance.mInputCtrl.ShowOrHideIcon(false);
                    
					// Returning here skips Listener.Invoke below, so a character without a
					// BaseItem opens the panel but raises no event.
					if (!selectItem)
						return ;
					selectItem.ShowOrHideOutline(false);
                }
            }
            Listener.Invoke();
        }
    }

    
    void ChangeLayer(Transform trans,string targetLayer)
    {
        // NameToLayer returns -1 for an unknown name; the method then logs and changes nothing.
        if (LayerMask.NameToLayer(targetLayer) == -1)
        {
            Debug.Log("Layer中不存在，请手动添加LayerName");
            return;
        }
        trans.gameObject.layer = LayerMask.NameToLayer(targetLayer);
        // Recurses depth-first so every descendant gets the layer, not only the direct children.
        foreach (Transform child in trans)
        {
            ChangeLayer(child, targetLayer);
        }
    }

    /// <summary>
    /// Repeats the double-click setup for GameManager's Toorbarselect instead of the clicked
    /// object; the early return at a missing BaseItem likewise skips Listener.
    /// </summary>
    public void CharacterHome()
    {
        if (!MonoSingleton<PreView>.Instance.m_doubleClickPanel.activeSelf)
        {
            Debug.Log(MonoSingleton<GameManager>.Instance.Toorbarselect.gameObject.name);
            MonoSingleton<PreView>.Instance.m_doubleClickPanel.SetActive(true);
            bool isClickUGUI = MonoSingleton<GameManager>.Instance.IsClickUGUI();
            if ((MonoSingleton<GameManager>.Instance.Toorbarselect.gameObject.GetComponent<ItemFlag>().gameObject.tag.Equals("Charactor")))
            {
                MonoSingleton<GameManager>.Instance.isShowIcon = false;
                ChangeLayer(GetComponentInParent<ItemFlag>().transform, "UICamera");
                Transform m_Selected = MonoSingleton<GameManager>.Instance.Toorbarselect.gameObject.GetComponent<ItemFlag>().transform;
                MonoSingleton<PreView>.Instance.m_doubleClickPanel.GetComponent<CharacterSettingPanel>().InitClothesPanel(m_Selected.GetComponent<BaseClothes>());
                m_UICamrea.GetComponent<UICameraScrollController>().mSelectTrans = m_Selected;
                Vector3 pos = m_Selected.position;
                pos = m_Selected.position + m_Selected.forward * 5.118272f;
                pos.y += 0.8664477f;
                m_UICamrea.position = pos;
                m_UICamrea.LookAt(new Vector3(m_Selected.position.x, m_UICamrea.position.y, m_Selected.position.z));

                //　高亮和射线处理
                BaseItem selectItem = m_Selected.GetComponent<BaseItem>();
                MonoSingleton<GameManager>.Instance.mInputCtrl.ShowOrHideIcon(false);

                if (!selectItem)
                    return;
                selectItem.ShowOrHideOutline(false);
            }
        }
        Listener.Invoke();
    }
}
