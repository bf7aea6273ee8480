/*
 * Drives a four-step depth-of-field selector. The selected step lives in the shared
 * PublicAttribute.Length, with -1 for none and 0–3 for a step. The four click handlers write it
 * and push a focal length, chosen by step and sourceValue, into leftPanel.beautify, while Update
 * reads it every frame to show only that step's ColorImage and blacken its label. UpdateFocus
 * reapplies the current step, ShowImage swaps the preview sprite to match it, and ShutPointView
 * and OpenPointView disable or enable every child button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVCS;

public class FocusDepthPanel : MonoBehaviour {
    /// <summary>
    /// Start fills this in the order Frist, Second, Three, Four, so a step value doubles as an
    /// index into this list.
    /// </summary>
    public List<GameObject> buttons;
    //景深值
    public int sourceValue=3;

    /// <summary>
    /// Runs before Start, so the selector starts greyed and non-interactable until OpenPointView is
    /// called.
    /// </summary>
    private void Awake() {
        ShutPointView();
    }
    void Start () {
        // transform.Find returns null for a missing child, and .gameObject on it then throws, so
        // these four child paths must exist.
        buttons.Add(transform.Find("Frist/ColorImage").gameObject);
        buttons.Add(transform.Find("Second/ColorImage").gameObject);
        buttons.Add(transform.Find("Three/ColorImage").gameObject);
        buttons.Add(transform.Find("Four/ColorImage").gameObject);
        
    }
	void Update () {
        // Length indexes buttons directly, so it must be -1 or 0–3. While the selected indicator
        // is already shown, this branch only keeps its sibling Text black each frame.
        if (PublicAttribute.Length > -1 && buttons[PublicAttribute.Length].gameObject.activeSelf&& buttons[PublicAttribute.Length].gameObject.transform.parent.Find("Text")) {
            buttons[PublicAttribute.Length].gameObject.transform.parent.Find("Text").GetComponent<Text>().color = Color.black;
        }
        // This branch detects a change of step because the indicator for the stored step is
        // inactive. All indicators are hidden and all labels turned white before the selected one
        // is shown and blackened. Example: when Length changes from 0 to 2, the ColorImage under
        // Three becomes the only active one.
        if (PublicAttribute.Length > -1&&!buttons[PublicAttribute.Length].gameObject.activeSelf) {
            Debug.Log("黑色" + PublicAttribute.Length);

            foreach (var item in buttons)
            {
                item.SetActive(false);
                if (item.gameObject.transform.parent.Find("Text")) {
                    item.gameObject.transform.parent.Find("Text").GetComponent<Text>().color = Color.white;
                }
            }
            buttons[PublicAttribute.Length].gameObject.SetActive(true);
            if (buttons[PublicAttribute.Length].gameObject.transform.parent.Find("Text"))
            {
                buttons[PublicAttribute.Length].gameObject.transform.parent.Find("Text").GetComponent<Text>().color = Color.black;
            }
        }
        // -1 means no step: all indicators are hidden, but label colours are left as they were.
        if (PublicAttribute.Length == -1)
        {
            foreach (var item in buttons)
            {
                item.SetActive(false);
            }
        }
    }
    //更新景深值
    public void UpdateFocus() {
        // Re-runs the handler for the current step. That handler sets Length to the same value and
        // reapplies the focal length for the current sourceValue; -1 or any other value does
        // nothing.
        switch (PublicAttribute.Length)
        {
            case 0:
                FirstOnclick();
                break;
            case 1:
                SecondOnclick();
                break;
            case 2:
                ThreeOnclick();
                break;
            case 3:
                FourOnclick();
                break;
            default:
                break;
        }
        
    }
    //第一档景深值
    public void FirstOnclick() {
        Debug.Log("第一档" + sourceValue);
        // Length is set before the switch, so Update shows this step's indicator on the next frame
        // even when sourceValue matches no case.
        PublicAttribute.Length = 0;
        // sourceValue picks the row and the handler picks the column. With the default 3, the four
        // steps give 0.08, 0.16, 0.24 and 0.4. Values outside 0–6 leave the focal length
        // unchanged.
        switch (sourceValue)
        {
            //脸、人、手、膝盖
            case 0:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.03f;
                break;
            //上半身
            case 1:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.03f;
                break;
            //全身
            case 2:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.05f;
                break;
            //大全景
            case 3:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.08f;
                break;
            //近景比例
            case 4:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.03f;
                break;
            //交换比例
            case 5:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.12f;
                break;
            //定场诗比例
            case 6:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.8f;
                break;
            default:
                break;
        }
    }
    //第二档景深值
    public void SecondOnclick() {
        Debug.Log("第二档" + sourceValue);
       PublicAttribute.Length = 1;
        // Example: sourceValue 1 gives 0.06 here, against 0.03, 0.08 and 0.13 for the other steps.
        switch (sourceValue)
        {
            //脸、人、手、膝盖
            case 0:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.04f;
                break;
            //上半身
            case 1:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.06f;
                break;
            //全身
            case 2:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.08f;
                break;
            //大全景
            case 3:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.16f;
                break;
            //近景比例
            case 4:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.04f;
                break;
            //交换比例
            case 5:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.22f;
                break;
            //定场诗比例
            case 6:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 1f;
                break;
            default:
                break;
        }


    }
    //第三档景深值
    public void ThreeOnclick() {
        Debug.Log("第三档" + sourceValue);
        PublicAttribute.Length = 2;
        // For sourceValue 6 this step sets 1.5, the third of 0.8, 1, 1.5 and 2.
        switch (sourceValue)
        {
            //脸、人、手、膝盖
            case 0:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.05f;
                break;
            //上半身
            case 1:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.08f;
                break;
            //全身
            case 2:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.12f;
                break;
            //大全景
            case 3:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.24f;
                break;
            //近景比例
            case 4:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.05f;
                break;
            //交换比例
            case 5:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.32f;
                break;
            //定场诗比例
            case 6:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 1.5f;
                break;
            default:
                break;
        }
    }
    //第四档景深值
    public void FourOnclick() {
        Debug.Log("第四档" + sourceValue);
        PublicAttribute.Length = 3;
        // In every row the values grow from step one to step four, so this step gives each row's
        // largest focal length, for example 0.6 for sourceValue 5.
        switch (sourceValue)
        {
            //脸、人、手、膝盖
            case 0:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.06f;
                break;
            //上半身
            case 1:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.13f;
                break;
            //全身
            case 2:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.15f;
                break;
            //大全景
            case 3:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.4f;
                break;
            //近景比例
            case 4:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.06f;
                break;
            //交换比例
            case 5:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 0.6f;
                break;
            //定场诗比例
            case 6:
                ControllerManager.Instance.view.leftPanel.beautify.depthOfFieldFocalLength = 2f;
                break;
            default:
                break;
        }
    }
    //影藏点的点击功能
    public void ShutPointView() {
        // Every direct child needs a Button, an Image and a child named Text with a Text
        // component; otherwise GetComponent returns null and the member access throws.
        for (int i = 0; i < transform.childCount; i++)
        {
            //父物体下的所有的子物体的image染成灰色
            transform.GetChild(i).GetComponent<Button>().interactable = false;
            transform.GetChild(i).GetComponent<Image>().color  = new Color32(124, 124, 124, 255);
            transform.GetChild(i).Find("Text").GetComponent<Text>().color = new Color32(82, 82, 82, 255);
        }

    }
    //打开点击的功能
    public void OpenPointView() {

        // Reverses ShutPointView: colours go back to white and the buttons become clickable again.
        for (int i = 0; i < transform.childCount; i++)
        {
            //父物体下的所有的子物体的image染成白色
            transform.GetChild(i).GetComponent<Image>().color = Color.white;
            transform.GetChild(i).Find("Text").GetComponent<Text>().color = Color.white;
            transform.GetChild(i).GetComponent<Button>().interactable = true;
        }
    }
    //景深--镜头--横格（黑色加文字--显示效果）
    public void ShowImage() {
        // Loads the sprite from Resources on every call, with no caching. A missing asset makes
        // Resources.Load return null, which clears the preview sprite. Length -1 leaves the
        // current sprite in place.
        switch (PublicAttribute.Length)
        {
            case 0:
                Sprite image1 = Resources.Load("Texture/Focus1", typeof(Sprite)) as Sprite;
                ControllerManager.Instance.view.leftPanel.ShowImage.sprite = image1;
                break;
            case 1:
                Sprite image2 = Resources.Load("Texture/Focus2", typeof(Sprite)) as Sprite;
                ControllerManager.Instance.view.leftPanel.ShowImage.sprite = image2;
                break;
            case 2:
                Sprite image3 = Resources.Load("Texture/Focus3", typeof(Sprite)) as Sprite;
                ControllerManager.Instance.view.leftPanel.ShowImage.sprite = image3;
                break;
            case 3:
                Sprite image4 = Resources.Load("Texture/Focus4", typeof(Sprite)) as Sprite;
                ControllerManager.Instance.view.leftPanel.ShowImage.sprite = image4;
                break;
            default:
                break;
        }
    }
}
