/*
 * A picture entry in the recycle bin. InitData gives it the picture's record and its owning panel.
 * A left press selects it, and a right press hands it to the panel's right-click menu. DeleteData
 * removes the record, the capture file and the entry.
 */
using UnityEngine;
using UnityEngine.UI;
using Manager;
using MVCS;
using UnityEngine.EventSystems;
public class RecyclePictureItem : MonoBehaviour,IPointerDownHandler
{
    private RecycleBinPanel recycleBinPanel;
    private DB_SigPictrureBean sigPictureBean;
    /// <summary>
    /// Must run before any press or DeleteData, since both of those read these two fields.
    /// </summary>
    public void InitData(DB_SigPictrureBean bean, RecycleBinPanel recycleBinPanel)
    {
        sigPictureBean = bean;
        this.recycleBinPanel = recycleBinPanel;
    }
    /// <summary>
    /// 彻底删除图片 
    /// </summary>
    public void DeleteData()
    {
        // The database row goes first, then the picture file; the scene object is destroyed last.
        DeleteDataFromDB();//先删除数据库
        DeletePictureFile();
        Destroy(this.gameObject);//销毁图片
    }
    /// <summary>
    /// 删除数据库的数据
    /// </summary>
    private void DeleteDataFromDB()
    {
        ControllerManager.Instance.mode.DeleteSigPictureData(sigPictureBean.id);
    }
    /// <summary>
    /// 删除对应的拍照文件
    /// </summary>
    private void DeletePictureFile()
    {
        // An empty path skips only the file step; DeleteData has already removed the record and
        // still destroys the entry afterwards.
        if (string.IsNullOrEmpty(sigPictureBean.shot_path_3d)) { Debug.Log("文件路径不能为空"); return; }
        // Plain concatenation adds no separator, so one of the two parts has to supply it.
        string filePath = Constant.CATCHPATH_CAPTURE + sigPictureBean.shot_path_3d;
        FileUtils.DelteFile(filePath);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
        switch (eventData.button)
        {
            case PointerEventData.InputButton.Left:
                //当单机时，选中自身
                EventSystem.current.SetSelectedGameObject(this.gameObject,eventData);
                break;
            case PointerEventData.InputButton.Right:
                //当右键是弹出提示
                recycleBinPanel.ShowRightClickPanel(this);
                break;
            case PointerEventData.InputButton.Middle:
                break;
            default:
                break;
        }
    }

}
