/*
 * Right-click menu for quick pictures. Start finds four buttons by child name and wires each one
 * to the matching QuickPictureSelectController action: delete, copy, cut or paste. Delete hides
 * the panel itself. Update hides the panel on any left mouse release while it is active, wherever
 * the click lands.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Manager
{
    public class QuickPictureRightClickPanel : MonoBehaviour
    {
        //删除、复制、剪切、粘贴、选择到最后一个、选中所有、
        Button btn_ImportPos;//导入至指定分镜
        Button btn_ImprotLast;//导入至最后一个分镜
        Button btn_AllSelect;
        Button btn_Delete;
        Button btn_Copy;
        Button btn_Shear;
        Button btn_Paste;

        #region 生命周期
        void Start()
        {
            InitViews();
            InitListener();
        }
        #endregion

        #region 初始化面板绑定的所有控件
        void InitViews()
        {
            // Each child must exist under exactly this name. Otherwise GetComponent is called on
            // null and Start throws before any listener is added.
            btn_Delete = transform.Find("Btn_Delete").GetComponent<Button>();
            btn_Copy = transform.Find("Btn_Copy").GetComponent<Button>();
            btn_Shear = transform.Find("Btn_Shear").GetComponent<Button>();
            btn_Paste = transform.Find("Btn_Paste").GetComponent<Button>();
        }
        #endregion

        #region 按钮事件绑定
        void InitListener()
        {
            btn_Delete.onClick.AddListener(() =>
            {
                MonoSingleton<QuickPictureSelectController>.Instance.DeleteData();
                // Delete hides the panel right after the controller call. The other buttons rely
                // on the mouse-release check in Update.
                Hide();
            });
            btn_Copy.onClick.AddListener(() =>
            {
                MonoSingleton<QuickPictureSelectController>.Instance.Copy();
            });
            btn_Shear.onClick.AddListener(() =>
            {
                MonoSingleton<QuickPictureSelectController>.Instance.Shear();
            });
            btn_Paste.onClick.AddListener(() =>
            {
                MonoSingleton<QuickPictureSelectController>.Instance.Paste();
            });
        }

        void OnImportLastClick()
        {
        }

        void OnImportPosClick()
        {
            Debug.Log("OnImportPosClick");

        }
        #endregion
        #region 公共方法
        void Hide()
        {
            transform.gameObject.SetActive(false);
        }
        #endregion
        void Update()
        {
            // The check runs every frame, so a left release anywhere, even outside the panel,
            // closes it.
            if (Input.GetMouseButtonUp(0) && transform.gameObject.activeSelf)
            {
                transform.gameObject.Hide();
            }

        }
    }
}
