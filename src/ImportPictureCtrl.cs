/*
 * Wires the Btn_Import child button to a file picker through ToolUtils.OpenImageFile and hands the
 * chosen image path to the child ImportPicturePanel, which loads and shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImportPictureCtrl : MonoBehaviour
{
    private ImportPicturePanel mImportPicturePanel;
    private Button btn_Import;
    // Use this for initialization
    void Start()
    {
        btn_Import = transform.Find("Btn_Import").GetComponent<Button>();
        mImportPicturePanel = transform.Find("ImportPicturePanel").GetComponent<ImportPicturePanel>();
        btn_Import.onClick.AddListener(OnImportClick);
    }

    private void OnImportClick()
    {
        ToolUtils.OpenImageFile(OpenPicturePath);
    }

    private void OpenPicturePath(string picturePath)
    {
        mImportPicturePanel.setBackground(picturePath);
    }
}
