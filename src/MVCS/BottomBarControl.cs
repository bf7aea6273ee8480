/*
 * Shows one item of the PC bottom bar at a time and picks it from the operating type, the
 * dimension and the selected item. ChooseBottomBarModel runs a chain of independent checks, and
 * each one calls ItemShow. When several checks match, the last call decides which item stays
 * active. The indexes used here are positions in bottomBarItem, so the list's order must match
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MVCS
{
    public class BottomBarControl
    {
        //底部控制条（PC）
        public ControllerManager controller;
        /// <summary>
        /// Order matters, because ChooseBottomBarModel addresses items by index up to 12.
        /// </summary>
        public List<GameObject> bottomBarItem = new List<GameObject>();

        public BottomBarControl()
        {
            controller = ControllerManager.Instance;
        }

        /// <summary>
        /// 底部展示隐藏控制
        /// </summary>
        /// <param name="index">Index of the item to show.</param>
        public void ItemShow(int index)
        {
            // Activates the item at index and calls Hide on every other item; an index outside the
            // list, such as -1, activates none of them.
            for (int i = 0; i < bottomBarItem.Count; i++)
            {
                if (i == index)
                {
                    bottomBarItem[i].gameObject.SetActive(true);
                }
                else
                {
                    bottomBarItem[i].Hide();
                }
            }
        }

        public void ChooseBottomBarModel()
        {
            // The checks are plain ifs rather than else-ifs, so each one that matches calls
            // ItemShow again. An exception anywhere in them, such as GetType on a null
            // GetComponentInChildren result, is caught and ignored, and the bar keeps whatever the
            // last completed ItemShow set.
            try
            {
                //景深选中了
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.FocusMode)
                {
                    // The two focus checks are exclusive: 11 with focus depth on, 1 otherwise.
                    if (PublicAttribute.isFocusDepth)
                    {
                        ItemShow(11);
                    }
                    if (!PublicAttribute.isFocusDepth)
                    {
                        ItemShow(1);
                    }
                }

                //笔刷模式
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.BrushMode)
                {
                    ItemShow(12);
                }

                //判断场景是2D还是3D   UnSetectitem = 0,
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.Unsetectitem)
                {
                    if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                    {
                        // With the background panel open in 2D, -1 matches no index, so every item
                        // gets Hide.
                        if (PublicAttribute.isOpenBGPanel)
                        {
                            ItemShow(-1);
                        }
                        else
                        {
                            ItemShow(10);
                        }
                    }
                    else
                    {

                        ItemShow(1);
                    }



                }


                //摄像机模式下  EnumController.OperatingType.Camera  mDimension维度（三维）
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
                {
                    if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                    {
                        ItemShow(9);//二維鏡頭模式
                    }
                    else
                    {
                        //鏡頭流程模式
                        if (PublicAttribute.IsCustom && PublicAttribute.mOperatingType == EnumController.OperatingType.Camera)
                        {
                            ItemShow(4);
                        }
                        else
                        {
                            ItemShow(2);//對象選中美丽模式
                        }
                    }



                }

                //自定義模式 mOperatingType是否位自定義模式  
                //mDimension==EnumController.Dimension.THREE  3d情況下选中
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.CustomAction)
                {
                    // A dimension other than THREE or TWO leaves the bar unchanged.
                    if (PublicAttribute.mDimension == EnumController.Dimension.THREE)
                    {
                        ItemShow(3);//相机选机位模式
                    }

                    if (PublicAttribute.mDimension == EnumController.Dimension.TWO)
                    {
                        ItemShow(8);//自定义停靠模式
                    }
                }

                //選中對象切確定時出現   注意模板类型，有些不能拷贝
                if (PublicAttribute.mOperatingType == EnumController.OperatingType.Item)
                {
                    // Each check reads SelectItemGo again; with no selection none of them fire and
                    // the bar keeps its previous state.
                    if (controller.allItemControl.SelectItemGo != null)
                    {
                        if (controller.allItemControl.SelectItemGo.tag == "Charactor")
                            ItemShow(0);
                    }

                    if (controller.allItemControl.SelectItemGo != null)
                    {
                        // GetType compares the exact runtime type, so subclasses do not match
                        // here. A tagged Charactor whose component is exactly ItemStatesControl
                        // ends on 5, not 0, and in 2D the later checks replace 5.
                        if (controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().GetType()
                                       == typeof(ItemStatesControl))
                        {
                            ItemShow(5); //3D有碰撞形体工具
                        }

                    }
                    if (controller.allItemControl.SelectItemGo != null
                                      && PublicAttribute.mDimension == EnumController.Dimension.TWO &&
                                      controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().GetType()
                                      == typeof(BGObject))
                    {
                        ItemShow(10); //23D背景物体
                    }
                    if (controller.allItemControl.SelectItemGo != null
                        && PublicAttribute.mDimension == EnumController.Dimension.TWO &&
                        controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().GetType()
                        == typeof(ItemStatesControl))
                    {
                        if (PublicAttribute.isOpenBGPanel)
                        {
                            ItemShow(-1);
                        }
                        else
                        {
                            ItemShow(7); //2D道具菜单工具
                        }
                    }

                    if (controller.allItemControl.SelectItemGo != null
                        && PublicAttribute.mDimension == EnumController.Dimension.TWO &&
                        controller.allItemControl.SelectItemGo.GetComponentInChildren<ItemStatesControl>().GetType()
                        == typeof(CharacterItem))
                    {
                        // As with props, an open background panel hides every item for a 2D
                        // character.
                        if (PublicAttribute.isOpenBGPanel)
                        {
                            ItemShow(-1);
                        }
                        else
                        {
                            ItemShow(6); //2D角色菜单工具
                        }
                    
                    }

                }
            }
            catch (Exception e)
            {
            }

        }
    }
}
