/*
 * Drives the 2D scene's editing actions through the ControllerManager singleton taken in the
 * constructor: importing and placing a background picture, selecting and deselecting items, moving
 * items between layers, applying rotation, scale and floor changes, clearing the scene and
 * switching the main camera between orthographic and perspective. The shared state is
 * controller.allItemControl.SelectItemGo: SetSelectItem writes it, ResetSelectItem clears it, and
 * FloorTop, FloorBottom and TransformCtrl return early while it is empty. The background flow
 * starts in ShowImportPanel, after which the picture panel calls GenerateBG, which fills
 * nowBGGameObj and bgScripts before SetBGSprite reads them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 2DUI界面
/// </summary>
namespace MVCS
{
    public class TwoDUIControl
    {
        /// <summary>
        /// Fetched once in the constructor; every method reaches the views, object pool, command
        /// stack and user-behaviour logging through it.
        /// </summary>
        ControllerManager controller;
        private TwoDConstruction mConstructionManager;
        public float twoDItemMoveSpeed = 0.5f;
        private ImportPicturePanel importPicturePanel;
        private cakeslice.Outline[] outlines;
        protected TwoDObjectMove[] objMoves;
        private bool selectStatus;
        /// <summary>
        /// Background instance allocated from the object pool; GenerateBG refreshes it from the
        /// pool, then replaces it and destroys the previous one.
        /// </summary>
        private GameObject nowBGGameObj;
        /// <summary>
        /// BGObject of nowBGGameObj, assigned in GenerateBG and read by SetBGSprite, so SetBGSprite
        /// depends on GenerateBG having run earlier.
        /// </summary>
        private BGObject bgScripts;
        private static Sprite s1;
        public static bool CanGetBGOnlyOne = true;
        public Action<Sprite> bgSprite;
        private ItemStatesControl mBaseItem;
        public TwoDUIControl()
        {
            controller = Singleton<ControllerManager>.Instance;
        }

        /// <summary>
        /// Saves with a null callback, so nothing runs after the save; editNext passes ClearObject
        /// as the callback instead.
        /// </summary>
        public void SavePicture()
        {
            controller.controllerCommon.SaveQuickPicture(null);
        }

        private void OnDisable()
        {
            PublicAttribute.CanScreenShot = false;
        }

        /// <summary>
        /// 导入图片
        /// </summary>
        public void openImportPanel()
        {
            //向外部接口 : 打开文件窗口选择文件
            ToolUtils.OpenImageFile(openImportPanelCallback);
        }

        /// <summary>
        /// Hands GenerateBG to the picture panel as its callback, so the sprite and path the panel
        /// produces become the new background.
        /// </summary>
        public void ShowImportPanel()
        {
            //显示左侧遮罩
            controller.view.leftPanel.SetLeftPanleMask(true);
            //隐藏右侧窗口
            controller.view.popupWindow.TransCtrl.gameObject.SetActive(false);
            //用户行为 打开导入板
            controller.userBehavior.Scene2DFunction("导入图片", "打开导入板", "-");
            //加载图库,先获取资源，将资源由Texture转为Sprite，在加载出来
            controller.twoDPictureControl.ShowPanel(GenerateBG);
        }

        /// <summary>
        /// Receives the absolute path chosen in the file dialog that openImportPanel opens through
        /// ToolUtils.
        /// </summary>
        private void openImportPanelCallback(string absPath)
        {
            //设置背景图片
            importPicturePanel.setBackground(absPath);
        }

        /// <summary>
        /// Scans the direct children of the ObjectPool object for an active one named Background
        /// and stores it in nowBGGameObj; when several match the last one wins, and when none match
        /// the field keeps its previous value. Needs a GameObject named ObjectPool in the scene,
        /// because GameObject.Find returns null otherwise and reading transform throws.
        /// </summary>
        public void IsSaveBackground()
        {
            Transform poot = GameObject.Find("ObjectPool").transform;
            if (poot.childCount > 0)
            {
                for (int k = 0; k < poot.childCount; k++)
                {
                    if (poot.GetChild(k).name == "Background" && poot.GetChild(k).gameObject.activeSelf)
                    {
                        nowBGGameObj = poot.GetChild(k).gameObject;
                    }
                }
            }
        }

        //生成一个背景图片
        public void GenerateBG(Sprite desSprite, string shotPath)
        {
            // Refreshes nowBGGameObj before allocating, so the background already in the scene is
            // known and can be destroyed below.
            IsSaveBackground();
            //创建出一个图片并且改变图片
            Debug.Log("加载");
          
            GameObject generatGo = GeneratGameobject("Background");
            // The pool can return null for the name, in which case nothing is changed.
            if (generatGo == null) return;//弄一个null可以进入，另外一个不能进入，就直接判断
            generatGo.GetComponent<Transform>().rotation = new Quaternion(0, 0, 0, 0);
            // The old background is destroyed only when the pool handed back a different object;
            // if it returned the same instance, that instance is reused.
            if (generatGo != nowBGGameObj && nowBGGameObj != null)
            {
                controller.GameDestroy(nowBGGameObj);
            }
            nowBGGameObj = generatGo;
            bgScripts = nowBGGameObj.GetComponent<BGObject>();

            // The new background starts selected, draggable and locked; the ResetSelectItem call
            // at the end of SetBGSprite only touches the item held in SelectItemGo.
            bgScripts.IsSelect = true;
            bgScripts.CanDrag = true;
            bgScripts.IsLock = true;
        

            // A missing sprite or path destroys the background just allocated, and since the
            // earlier background was already destroyed above, the scene is left without a
            // background.
            if (desSprite == null || shotPath == null)
            {
                controller.GameDestroy(nowBGGameObj);
                return;
            }
            // Kept in a static field on TwoDBGControl and passed on from there, so other code can
            // read the last background path.
            TwoDBGControl.spritePath = shotPath;

            SetBGSprite(desSprite, TwoDBGControl.spritePath);
        }

        /// <summary>
        /// Applies a sprite to the background held in bgScripts; returns without any change when
        /// either argument is null.
        /// </summary>
        public void SetBGSprite(Sprite desSprite, string shotPath)
        {

            if (desSprite == null || shotPath == null)
            {
                return; //弄一个null可以进入，另外一个不能进入，就直接判断
            }
            bgScripts.setAbsolutePath(shotPath);//存储背景绝对路径，为了导入工程的时候可以让背景自动加载
            bgScripts.SetSprite(desSprite);
            // Runs after SetSprite, so the collider is rebuilt with the new sprite already
            // assigned.
            bgScripts.ReplaceCollider();
            // Converts the area transform's position from screen to world space with the main
            // camera; ResetData receives both that point and the transform itself.
            Vector3 postion = Camera.main.ScreenToWorldPoint(controller.view.areaTrans.transform.position);
            bgScripts.ResetData(postion, controller.view.areaTrans.transform);
            ResetSelectItem();
        }

        public void Updata()
        {
        }

        #region 场景设置

        /// <summary>
        /// Same mask-and-hide sequence as ShowImportPanel, then shows the background settings panel
        /// and opens its right-hand part.
        /// </summary>
        public void ShowBackGroundSetPanel()

        {
            //显示左侧遮罩
            controller.view.leftPanel.SetLeftPanleMask(true);
            //隐藏右侧窗口
            controller.view.popupWindow.TransCtrl.gameObject.SetActive(false);
            //用户行为 打开背景板
            controller.userBehavior.Scene2DFunction("背景调整", "打开背景板", "-");
            controller.view.twoDBackGroundSetPanel.gameObject.Show();
            controller.view.twoDBackGroundSetPanel.IsOpenRightPanel(true);
        }
        #endregion
        /// <summary>
        ///  选中物体
        /// </summary>
        /// <param name="spriteGo"></param>
        private void SetNowObject(GameObject spriteGo)
        {
            // Unlike SetSelectItem, only records the object and operating type and hides the
            // transform window; no outline, flags or undo command are set.
            controller.allItemControl.SelectItemGo = spriteGo.gameObject;
            controller.allItemControl.nowOperatingType = EnumController.OperatingType.Item;
            PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
            controller.view.popupWindow.IsTransWindow(false);
        }

        /// <summary>
        /// Thin wrapper over the object pool; the result may be null, which GenerateBG checks for.
        /// </summary>
        public GameObject GeneratGameobject(string itemName)
        {
            return controller.objectPool.Allocate(itemName);
        }


        /// <summary>
        ///设置被选中的物体
        /// </summary>
        /// <param name="baseItemObject"></param>
        public void SetSelectItem(ItemStatesControl baseItemObject)
        {
            // All steps share one try block, so an exception is logged and swallowed and any
            // changes made before it stay in place.
            try
            {
                // The previous item is deselected only when it differs from the new one and has an
                // ItemStatesControl in its children: outline off, and the select, drag and move
                // flags cleared.
                if (controller.allItemControl.SelectItemGo != null
               && controller.allItemControl.SelectItemGo != baseItemObject.gameObject
               && controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>())
                {
                    mBaseItem = controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>();
                    controller.allItemControl.EnabledOutline(mBaseItem.gameObject, false);
                    mBaseItem.IsSelect = false;
                    mBaseItem.CanDrag = false;
                    mBaseItem.CanMove = false;
                }
                controller.allItemControl.SelectItemGo = baseItemObject.gameObject;
                controller.allItemControl.isEnterCtrl = true;
                controller.allItemControl.nowOperatingType = EnumController.OperatingType.Item;
                PublicAttribute.mOperatingType = EnumController.OperatingType.Item;
                // Searched in the children of the new selection; when none is found, the outline,
                // flags and popup settings below are skipped, but the selection and the undo
                // command are still recorded.
                mBaseItem = controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>();
                if (mBaseItem)
                {

                    // Objects tagged Charactor turn on the custom action part of the popup and
                    // hand their IKSolverFullBodyControl to the IK controller; any other tag turns
                    // that part off.
                    if (mBaseItem.tag == "Charactor")
                    {
                        controller.view.popupWindow.IsCustomAction(true);
                        controller.iKController.ikSolver = mBaseItem.GetComponent<IKSolverFullBodyControl>();
                    }
                    else
                    {
                        controller.view.popupWindow.IsCustomAction(false);
                    }
                    // The effect part of the popup is shown only for objects tagged Effect.
                    if (mBaseItem.tag == "Effect")
                    {
                        controller.view.popupWindow.isEffect(true);
                    }
                    else
                    {
                        controller.view.popupWindow.isEffect(false);
                    }
                    controller.allItemControl.EnabledOutline(mBaseItem.gameObject, true);
                    mBaseItem.IsSelect = true;
                    mBaseItem.CanDrag = true;
                    mBaseItem.CanMove = true;
                    controller.view.popupWindow.IsTransWindow(true);
                    // The floating window follows the transform that GetNowTransform returns for
                    // the selection, then PositionLimit is called on it.
                    controller.floatingWindow.mTrans = controller.controllerCommon.GetNowTransform(baseItemObject.gameObject.transform);
                    controller.floatingWindow.PositionLimit();
                }
                //记录数据，存储进栈里面
                TransformCommand command = new TransformCommand(controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform)
           , controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform).position
           , controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform).localRotation
           , controller.controllerCommon.GetNowTransform(controller.allItemControl.SelectItemGo.transform).localScale);
                // The command holds the selection's transform together with its position, local
                // rotation and local scale at the moment of selecting; it is pushed onto the
                // command manager after DestoryTras.
                command.DestoryTras();
                controller.commandManager.AddCommand(command);
            }
            catch (Exception)
            {
                Debug.Log("发生异常");
            }
        }
        /// <summary>
        ///当前object取消选中
        /// </summary>
        public void ResetSelectItem()
        {
            // Does nothing when nothing is selected; otherwise ItemStatesControl must sit on the
            // selected object itself, because GetComponent returns null otherwise and the next
            // line throws.
            if (!controller.allItemControl.SelectItemGo) return;
            controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().IsSelect = false;
            controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().CanDrag = false;
            controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().IsLock = false;
            controller.allItemControl.EnabledOutline(controller.allItemControl.SelectItemGo, false);
            controller.view.popupWindow.IsTransWindow(false);
            // Cleared last, so FloorTop, FloorBottom and TransformCtrl return early until a new
            // item is selected.
            controller.allItemControl.SelectItemGo = null;
        }

        //置顶
        public void FloorTop()
        {

            // Asks FloorManager for the top layer given the item's current z, using the object or
            // background rule by publicType; any other type leaves mfloor at 0, and that value is
            // still applied.
            if (!controller.allItemControl.SelectItemGo) return;
            float mfloor = 0.0f;
            switch (controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().publicType)
            {
                case EnumController.ObjectType.Object:
                    mfloor = FloorManager.floorTopObj(controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().getPositionZ());
                    break;
                case EnumController.ObjectType.BG:
                    mfloor = FloorManager.floorTopBG(controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().getPositionZ());
                    break;
            }
            controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().setTopOrBottomFloor(mfloor);
            // Refreshes the floor manager after the layer change, as FloorBottom and TransformCtrl
            // also do.
            controller.floorManager.setData();
        }
        public void FloorBottom()
        {
            // Logged before the selection check, so the click is recorded even when nothing is
            // selected; FloorTop logs nothing.
            controller.userBehavior.Scene2DFunction("置底", "点击", "-");
            if (!controller.allItemControl.SelectItemGo) return;
            float mfloor = 0.0f;
            switch (controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().publicType)
            {
                case EnumController.ObjectType.Object:
                    mfloor = FloorManager.floorBottomObj(controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().getPositionZ());
                    break;
                case EnumController.ObjectType.BG:
                    mfloor = FloorManager.floorBottomBG(controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().getPositionZ());
                    break;
            }
            controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().setTopOrBottomFloor(mfloor);
            Debug.Log("Bottom:" + mfloor);
            controller.floorManager.setData();
        }
        private void floorBottom(BaseItemObject baseItemObject)
        {
            mConstructionManager.setFloorBottom(baseItemObject);
        }
        /// <summary>
        /// 清除所有对象
        /// </summary>
        public void ClearObject()
        {
            // Hides the transform window, destroys the active children of ObjectPool apart from
            // the named ones below, and resets the layers, the brush panel image and the 2D
            // command stack; any exception is logged and swallowed.
            try
            {
                controller.view.popupWindow.IsTransWindow(false);
                Transform pool = GameObject.Find("ObjectPool").transform;
                if (pool.childCount > 0)
                {
                    for (int k = 0; k < pool.childCount; k++)
                    {
                        // Inactive children and the parent, light and floor objects named here are
                        // kept; every other child is passed to GameDestroy.
                        if (pool.GetChild(k).name == "AmomentGamePartent" || !pool.GetChild(k).gameObject.activeSelf
                        || pool.GetChild(k).name == "default_cj_DirectionalLight"
                        || pool.GetChild(k).name == "Floor" || pool.GetChild(k).name == "Item_cs_DirectionalLight")
                            continue;
                        controller.GameDestroy(pool.GetChild(k).gameObject);
                    }
                    FloorManager.resetData();
                }
                controller.view.twoDBrushPanel.ResetRawImage();
                Debug.Log(Constant.CURRENT_SCENEID);
                FloorManager.resetData();
                controller.commandManager.TwoDClearCommandStack();
                // Buttons on the 2D UI panel are disabled only while the dimension is TWO.
                if (PublicAttribute.mDimension== EnumController.Dimension.TWO)
                {
                    Singleton<ControllerManager>.Instance.view.twoDUIPanel.SetButtonInteractable(false);
                }
            }
            catch(Exception e)
            {
                Debug.Log("Error 对象为null："+ e);
            }

        }
        /// <summary>
        /// 表演者调整
        /// </summary>
        public void editNext()
        {
            //先保存
            controller.controllerCommon.SaveQuickPicture(ClearObject);


        }

        /// <summary>
        /// Applies one transform change to the selected item; paramter must hold a boxed int for
        /// every case that reads it, since unboxing to int throws for any other type. POSITION
        /// changes nothing, and setData runs after every case.
        /// </summary>
        public void TransformCtrl(EnumController.TransformType type, object paramter)
        {
            if (!controller.allItemControl.SelectItemGo)
            {
                Debug.Log("select Item is null");
                return;
            }
            switch (type)
            {
                case EnumController.TransformType.HORIZONTALROTATE:
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().horizontalRotation((int)paramter);
                    break;
                case EnumController.TransformType.VERTICALROTATE:
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().verticalRotation((int)paramter);
                    break;
                case EnumController.TransformType.SCALE:
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().scaleUpdate((int)paramter);
                    break;
                case EnumController.TransformType.POSITION:
                    break;
                case EnumController.TransformType.FLOOR:
                    controller.allItemControl.SelectItemGo.GetComponent<ItemStatesControl>().Setfloor((int)paramter);
                    // The behaviour log has its own try block, so a failure there does not skip
                    // setData below; the floor change has already been applied.
                    try
                    {
                        controller.userBehavior.Scene2DFunction("上一层", "" + paramter, "-");
                    }
                    catch (Exception)
                    {
                        Debug.Log("用户行为异常");
                    }

                    break;
            }
            controller.floorManager.setData();
        }
        /// <summary>
        /// true makes the main camera orthographic with size 3.5; false makes it perspective and
        /// leaves orthographicSize as it was. The far clip plane is set in both cases.
        /// </summary>
        public void SetCameraParameter(bool status, int farClippingPlane)
        {
            Camera mCamera = Camera.main;
            mCamera.orthographic = status;
            mCamera.farClipPlane = farClippingPlane;
            if (status)
            {
                mCamera.orthographicSize = 3.5f;//点击2d，相机的距离设置为3.5，如果为3的话会出现强制拍摄区域的距离问题
            }
        }
    }
}
