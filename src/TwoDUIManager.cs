/*
 * Provides UI entry points for two-dimensional editing. Button handlers forward transform, floor
 * and clear commands to the TwoDConstruction singleton, and the picture import flow ends in a new
 * background object. Screenshots are allowed only while this component is enabled.
 */
using MVCS;
using UnityEngine;
using Manager;
using System;
using UnityEngine.UI;
using RootMotion.FinalIK;
using EnumController;

public class TwoDUIManager : MonoBehaviour {
    private TwoDConstruction mConstructionManager;
    private ImportPicturePanel importPicturePanel;
    private ControllerManager controller;

    private Manager.UIRootManager uiPrivateRoot;
    /// <summary>
    /// Looks up UIRoot on first use and caches it for later calls.
    /// </summary>
    private Manager.UIRootManager uiRoot {
        get {
            if (!uiPrivateRoot) {
                uiPrivateRoot = GameObject.Find("UIRoot").GetComponent<Manager.UIRootManager>();
            }
            return uiPrivateRoot;
        }
    }

    private void Awake() {
        controller = Singleton<ControllerManager>.Instance;
    }

    private void OnEnable() {
        PublicAttribute.CanScreenShot = true;
    }

    private void Start() {
        importPicturePanel = GameObject.Find("UIRoot").transform.Find("ImportPicturePanel").GetComponent<ImportPicturePanel>();
        // Fetched in Start, so handlers that use it must not run before Start.
        mConstructionManager = MonoSingleton<TwoDConstruction>.Instance;
    }

    private void OnDisable() {
        PublicAttribute.CanScreenShot = false;
    }

    /// <summary>
    /// 打开导入图片的弹框
    /// </summary>
    public void openImportPanel() {
        // Import flow: the chosen file path reaches the import panel through
        // openImportPanelCallback, and showImportPanel later passes generateBG as the panel's
        // callback.
        ToolUtils.OpenImageFile(openImportPanelCallback);
    }

    public void showImportPanel() {
        importPicturePanel.showPanel(generateBG);
    }

    /// <summary>
    /// 打开弹框
    /// </summary>
    /// <param name="absPath"></param>
    private void openImportPanelCallback(string absPath) {
        importPicturePanel.setBackground(absPath);
    }

    /// <summary>
    /// 生成背景图
    /// </summary>
    public void generateBG(Sprite desSprite, string shotPath) {
        // Creates the object through the controller's 2D UI control, applies the sprite and stores
        // shotPath, and only then calls ReplaceCollider.
        GameObject bg = controller.twoDUIControl.GeneratGameobject("Background");
        BGObject bgObj = bg.GetComponent<BGObject>();
        bgObj.SetSprite(desSprite);

        //设置绝对路径
        bgObj.setAbsolutePath(shotPath);
        bgObj.ReplaceCollider();
    }

    /// <summary>
    /// 调整物品姿态
    /// </summary>
    /// <param name="type"></param>
    /// <param name="parameter"></param>
    public void transformCtrl(TransformType type, object parameter) {
        mConstructionManager.transformCtrl(type, parameter);
    }

    // 底部UI控制-楼层顶部
    public void floorTop() {
        mConstructionManager.setFloorTop();
    }

    private void floorTop(BaseItemObject baseItemObject) {
        // These private overloads select the given item before applying the floor change.
        mConstructionManager.setFloorTop(baseItemObject);
    }

    // 底部UI控制-楼层底部
    public void floorBottom() {
        mConstructionManager.setFloorBottom();
    }

    private void floorBottom(BaseItemObject baseItemObject) {
        mConstructionManager.setFloorBottom(baseItemObject);
    }

    // 物品清空
    public void clearObject() {
        mConstructionManager.pRecycleAll();
    }

    /// <summary>
    /// 保存快速截图
    /// </summary>
    public void savePicture(Action action = null) {
        uiRoot.SaveQuickPicture(action);
    }

    /// <summary>
    /// 编辑下一张
    /// </summary>
    public void editNext() {
        //先保存
        savePicture(() => {
            // Clearing is passed as the save callback, so items are recycled only when
            // SaveQuickPicture invokes it.
            mConstructionManager.pRecycleAll();
        });
    }
}
