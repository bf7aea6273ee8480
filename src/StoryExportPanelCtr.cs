/*
 * Start finds the PreView and PreViewMuch panels under CaptureCanvas; enabling this object makes
 * PreView's export button interactable, and disabling it calls Hide on both panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryExportPanelCtr : MonoBehaviour
{

    // Use this for initialization
    GameObject mPreviewPanel;
    GameObject mPreViewMuchPanel;
    void Start()
    {
        // transform.Find also finds inactive children, but GameObject.Find needs CaptureCanvas
        // itself to be active.
        mPreviewPanel = GameObject.Find("CaptureCanvas").transform.Find("PreView").gameObject;
        mPreViewMuchPanel = GameObject.Find("CaptureCanvas").transform.Find("PreViewMuch").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
    }


    void OnEnable()
    {
        MonoSingleton<PreView>.Instance.m_ExPortViewPanelButton.interactable = true;


    }
    void OnDisable()
    {
        mPreviewPanel.Hide();
        mPreViewMuchPanel.Hide();
    }
}
