/*
 * Runs the scene item panel's rename and delete actions and publishes the most recently awakened
 * instance through the static closeTree. The static SceneId is shared across classes; -1 means no
 * scene is selected, and the screenshot handler also reads it. Delete opens the DeleteScenePanel
 * confirmation, which calls Btn_Delete back. Btn_Delete then hides the list entry named names[1],
 * asks UIRootManager to delete SceneId, and closes the right-hand panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;

public class CloseTree : MonoBehaviour
{
    public GameObject itemGO;
    private Button btn_ResetName;
    private Button btn_DeleteScene;
    public UIRootManager mUIRootManager;
    public static int SceneId;
    public string sname;
    public static CloseTree closeTree = null;
    public string[] names;

    void Awake()
    {
        closeTree = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        btn_ResetName = transform.Find("RightPanel/Btn_ResetName").GetComponent<Button>();
        btn_ResetName.onClick.AddListener(Resetname);
        btn_DeleteScene = transform.Find("RightPanel/Btn_Delete").GetComponent<Button>();
        btn_DeleteScene.onClick.AddListener(Delete);
        mUIRootManager = GameObject.Find("UIRoot").GetComponent<UIRootManager>();

    }


    public void Resetname()
    {
        if (itemGO != null)
        {
            gameObject.transform.Find("RightPanel").gameObject.SetActive(false);
            var inputField = itemGO.transform.Find("Icon/InputField").GetComponent<InputField>();
            inputField.gameObject.Show();
            // The field is prefilled with the item's current label before it takes focus.
            inputField.text = itemGO.transform.Find("Icon/Text").GetComponent<Text>().text;
            inputField.ActivateInputField();

        }
    }

    public void Delete()
    {
        (mUIRootManager.mPanelDict[UIPanelType.DeleteScenePanel] as WarnningPanel).Show(Btn_Delete);
    }

    public void Btn_Delete()
    {
        // names must hold at least two entries, since index 1 names the list entry to hide.
        Debug.Log(names[1]);
        if (SceneId != -1)
        {
            transform.root.Find("LeftPanel/SceneItemList/Viewport/GroupLayout/" + names[1]).gameObject.SetActive(false);
            mUIRootManager.DeleteScene(SceneId);
            gameObject.transform.Find("RightPanel").gameObject.SetActive(false);
        }
        else
        {
            Debug.LogFormat(transform.parent.name);


        }
    }

    public void BtnName_Update()
    {
        if (itemGO != null)
        {
        }
    }
}
