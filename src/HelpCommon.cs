using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Help-menu controller (ControllerManager.Help): each entry closes the Help drop-down and opens
/// its panel or web page.
/// </summary>
public class HelpCommon
{
    public void UpdateLog(Button btn, GameObject logPanel)
    {
        CloseMenu(btn.gameObject);
        logPanel.SetActive(true);
    }

    public void Btn_SendBug(GameObject btn, GameObject suggestPanel)
    {
        CloseMenu(btn);
        suggestPanel.SetActive(true);
    }

    public void Btn_VideoPlayer(GameObject btn, GameObject videoPanel)
    {
        CloseMenu(btn);
        videoPanel.SetActive(true);
    }

    public void Btn_FAQ(GameObject btn)
    {
        CloseMenu(btn);
        Application.OpenURL(InterfaceConstant.GetUrlFAQ() + PublicAttribute.userVersion);
    }

    public void Btn_HintPanel(GameObject btn, GameObject hintPanel)
    {
        CloseMenu(btn);
        hintPanel.SetActive(true);
    }

    public void Btn_About(GameObject btn)
    {
        CloseMenu(btn);
        Application.OpenURL(InterfaceConstant.WEBHOST);
    }

    /// <summary>
    /// Clears the entry's highlight and hides the drop-down that holds it.
    /// </summary>
    private void CloseMenu(GameObject btn)
    {
        Transform highlight = btn.transform.Find("ImageColor");
        if (highlight)
        {
            highlight.gameObject.SetActive(false);
        }
        Transform text = btn.transform.Find("Text");
        if (text && text.GetComponent<Text>())
        {
            text.GetComponent<Text>().color = Color.white;
        }
        if (btn.transform.parent)
        {
            btn.transform.parent.gameObject.SetActive(false);
        }
    }
}
