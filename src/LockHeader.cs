/*
 * Turns dragging of story grid items off while its Toggle is on, and back on when the Toggle is
 * off. It does this by setting enabled on the EleStroyItemDrag of each item's first child.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 锁定表头(停止拖动故事板item)
/// </summary>
public class LockHeader : MonoBehaviour
{
    Toggle m_Toggle;

    // Use this for initialization
    void Start ()
    {
        m_Toggle = GetComponent<Toggle>();
        m_Toggle.onValueChanged.AddListener((bool value) => { isLockHeader(m_Toggle, value); });
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void isLockHeader(Toggle toogle, bool isSwitch)
    {
        if (isSwitch)
        {
            // Only items present at the moment of the change are touched, and each must have a
            // first child carrying EleStroyItemDrag.
            for (int i = 0; i < StoryPageControl.m_StoryPanel_GridPanel.childCount; i++)
            {
                StoryPageControl.m_StoryPanel_GridPanel.GetChild(i).GetChild(0).
                    GetComponent<EleStroyItemDrag>().enabled = false;
            }
        }
        else
        {
            for (int i = 0; i < StoryPageControl.m_StoryPanel_GridPanel.childCount; i++)
            {
                StoryPageControl.m_StoryPanel_GridPanel.GetChild(i).GetChild(0).
                    GetComponent<EleStroyItemDrag>().enabled = true;
            }
        }
    }

}
