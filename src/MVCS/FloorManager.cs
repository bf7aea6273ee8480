/*
 * Gives out z depths so items draw in layers: a lower z means nearer the top. Objects use the band
 * from 2 to 1599 and backgrounds use 1600 to 2000. Static counters track the current top and
 * bottom z for each kind. They start at the midpoints 779 and 1800, the top functions push the
 * minimum down, and the bottom functions push the maximum up. The step functions move a given z by
 * one interval and widen the counters when it passes them. None of them clamp to the band limits.
 * The instance setData rebuilds the counters from the items still under ObjectPool.
 */
using UnityEngine;

namespace MVCS
{
    /// <summary>
    /// All layering state is static, so every instance and caller shares the same counters.
    /// </summary>
    public class FloorManager
    {
        /// <summary>
        /// 控制器
        /// </summary>
        private ControllerManager controller;

        /// <summary>
        /// 背景最大层级
        /// </summary>
        private const float MAX_BG_FLOOR = 2000f;
        /// <summary>
        /// 背景中间层级
        /// </summary>
        private const float MID_BG_FLOOR = 1800f;
        /// <summary>
        /// 背景最小层级
        /// </summary>
        private const float MIN_BG_FLOOR = 1600f;
        /// <summary>
        /// 物体最大层级
        /// </summary>
        private const float MAX_OBJECT_FLOOR = 1599f;
        /// <summary>
        /// 物体中间层级
        /// </summary>
        private const float MID_OBJECT_FLOOR = 779f;
        /// <summary>
        /// 物体最小层级
        /// </summary>
        private const float MIN_OBJECT_FLOOR = 2f;
        /// <summary>
        /// 背景间隔长度
        /// </summary>
        private const float INTERVAL_BG = 2f;
        /// <summary>
        /// 物体下两个物体层级差距
        /// </summary>
        private const float INTERVAL_OBJECT = 4f;
        /// <summary>
        /// 当前背景最大层级
        /// </summary>
        static float CURRENT_BG_MAX = MID_BG_FLOOR;
        /// <summary>
        ///  当前背景最小层级
        /// </summary>
        static float CURRENT_BG_MIN = MID_BG_FLOOR;
        /// <summary>
        /// 当前物体最大层级
        /// </summary>
        static float CURRENT_OBJECT_MAX = MID_OBJECT_FLOOR;
        /// <summary>
        /// 当前物体最小层级
        /// </summary>
        public static float CURRENT_OBJECT_MIN = MID_OBJECT_FLOOR;
        /// <summary>
        /// ObjecTpe
        /// </summary>
        EnumController.ObjectType type;
        /// <summary>
        /// ObjectPool下的物品的z位置
        /// </summary>
        float zPos;
        public FloorManager()
        {
            // The singleton is needed only by the instance setData, which asks the common
            // controller about each item.
            controller = Singleton<ControllerManager>.Instance;
        }
  
        /// <summary>
        /// 置物体顶层
        /// </summary>
        /// <returns></returns>
        public static float floorTopObj()
        {
            // Always takes a new top: each call lowers the minimum by 4 and returns it. From 779,
            // calls return 775, then 771.
            return CURRENT_OBJECT_MIN = CURRENT_OBJECT_MIN - INTERVAL_OBJECT;
        }
        public static float floorTopObj(float posZ)
        {
            // An item already within 0.5 of the current top keeps its z, so pressing top again
            // does not keep lowering the minimum. With the minimum at 775, z 775.2 returns 775.2,
            // while z 790 returns a new top of 771.
            if (isObjectTop(posZ ))
            {
                return posZ;
            }
            Debug.Log("已经置顶" + CURRENT_OBJECT_MIN);
            return CURRENT_OBJECT_MIN = CURRENT_OBJECT_MIN - INTERVAL_OBJECT;
        }
        /// <summary>
        ///  置背景顶层
        /// </summary>
        /// <returns></returns>

        public static float floorTopBG()
        {
            // Returns the current background top without changing it, unlike floorTopObj(), which
            // always moves its counter.
            return CURRENT_BG_MIN;
        }
        //测试物体第一次点击位置
        public static  float  FirstPositionZ()
        {
            // Always the object midpoint 779, whatever the counters hold.
            return MID_OBJECT_FLOOR;
        }

        public static float floorTopBG(float posZ)
        {
            if (isBGTop(posZ))
            {
                return posZ;
            }
            // The background top steps by 2. For example, 1800 becomes 1798.
            return  CURRENT_BG_MIN = CURRENT_BG_MIN - INTERVAL_BG;
        }
        /// <summary>
        /// 置物体底层
        /// </summary>
        /// <returns></returns>
        public static float floorBottomObj(float posZ)
        {
            if (isObjectBottom(posZ))
            {
                return posZ;
            }
            // The object bottom steps by 2, while the object top steps by 4. For example, a
            // maximum of 779 becomes 781.
            return CURRENT_OBJECT_MAX = CURRENT_OBJECT_MAX + 2f;
        }
        /// <summary>
        /// 置背景底层
        /// </summary>
        /// <returns></returns>
        public static float floorBottomBG(float posZ)
        {
            if (isBGBottom(posZ))
            {
                return posZ;
            }
            return CURRENT_BG_MAX = CURRENT_BG_MAX + INTERVAL_BG;
        }
        /// <summary>
        /// 增大物体层级
        /// </summary>
        /// <returns></returns>
        public static float floorIncreaseObj(float posZ)
        {
            // Moves one object layer up. If the result passes the current top it becomes the new
            // top; for example, z 775 with a minimum of 775 returns 771 and sets the minimum to
            // 771. The maximum is never lowered here, even if this item was the bottom one.
            posZ -= INTERVAL_OBJECT;
            if (posZ < CURRENT_OBJECT_MIN)
            {
                CURRENT_OBJECT_MIN = posZ;
            }
            return posZ;
        }

        /// <summary>
        /// 减小物体层级
        /// </summary>
        /// <returns></returns>
        public static  float floorDecreaseObj(float posZ)
        {
            // Mirrors floorIncreaseObj: adds 4 and raises the bottom counter if the result passes
            // it.
            posZ += INTERVAL_OBJECT;
            if (posZ > CURRENT_OBJECT_MAX)
            {
                CURRENT_OBJECT_MAX = posZ;
            }
            return posZ;
        }

        /// <summary>
        /// 减小背景层级
        /// </summary>
        /// <returns></returns>
        public static float floorDecreaseBG(float posZ)
        {
            // Adds 2 and raises the background bottom counter if the result passes it.
            posZ += INTERVAL_BG;
            if (posZ > CURRENT_BG_MAX)
            {
                CURRENT_BG_MAX = posZ;
            }
            return posZ;
        }
        /// <summary>
        /// 增大背层级
        /// </summary>
        /// <returns></returns>
        public static float floorIncreaseBG(float posZ)
        {
            // Subtracts 2 and lowers the background top counter if the result passes it.
            posZ -= INTERVAL_BG;
            if (posZ < CURRENT_BG_MIN)
            {
                CURRENT_BG_MIN = posZ;
            }
            return posZ;
        }

        /// <summary>
        /// 获取最小的Zpos
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static float getMinFloor(EnumController.ObjectType type)
        {
            // The lowest floor is the largest z of the band: 2000 for backgrounds and 1599 for
            // objects. Any other type gives 0.
            switch (type)
            {
                case EnumController.ObjectType.BG:
                    return MAX_BG_FLOOR;
                case EnumController.ObjectType.Object:
                    return MAX_OBJECT_FLOOR;
                default:
                    return 0f;
                       
            }
        }

        /// <summary>
        /// 获取最大层级
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static float getMaxFloor(EnumController.ObjectType type)
        {
            // The highest floor is the smallest z of the band: 1600 for backgrounds and 2 for
            // objects. Any other type gives 0.
            switch (type)
            {
                case EnumController.ObjectType.BG:
                    return MIN_BG_FLOOR;
                case EnumController.ObjectType.Object:
                    return MIN_OBJECT_FLOOR;
                default:
                   return 0f;
            }
        }

        public static bool isBGTop(float posZ)
        {
            // The 0.5 tolerance absorbs float drift. It is smaller than half of either interval (2
            // and 4), so a neighbouring layer is never taken for the top or the bottom.
            if (Mathf.Abs(CURRENT_BG_MIN - posZ) < 0.5f)
            {
                return true;
            }
            return false;
        }
        public static bool isObjectTop(float posZ)
        {
            
            Debug.Log(CURRENT_OBJECT_MIN);
            if (Mathf.Abs(CURRENT_OBJECT_MIN  - posZ) < 0.5f)
            {
                return true;
            }
            return false;
        }
        public static bool isBGBottom(float posZ)
        {
            if (Mathf.Abs(CURRENT_BG_MAX - posZ) < 0.5f)
            {
                return true;
            }
            return false;
        }
        public static bool isObjectBottom(float posZ)
        {
            if (Mathf.Abs(CURRENT_OBJECT_MAX  - posZ) < 0.5f)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 重置数据
        /// </summary>
        public static void resetData()
        {
            // Collapses both ranges back to their midpoints, so the next top or bottom call starts
            // from 779 or 1800.
            CURRENT_BG_MAX = MID_BG_FLOOR;
            CURRENT_BG_MIN = MID_BG_FLOOR;
            CURRENT_OBJECT_MAX = MID_OBJECT_FLOOR;
            CURRENT_OBJECT_MIN = MID_OBJECT_FLOOR;
        }
        /// <summary>
        /// Overwrites all four counters as given, with no check that each minimum is below its
        /// maximum.
        /// </summary>
        public static void setData(float bgMax,float bgMin,float objMax,float objMin)
        {
            CURRENT_BG_MAX = bgMax;
            CURRENT_BG_MIN = bgMin;
            CURRENT_OBJECT_MAX = objMax;
            Debug.Log("重置数据" + objMin);
            CURRENT_OBJECT_MIN = objMin;
        }

        #region 删除物体后根据ObjectPool的物体来设置层级

        public void  setData()
        {
            //重置数据
            resetData();
            // Starting from the reset midpoints means the result always includes them. Objects at
            // 700 and 790 give a minimum of 700 and a maximum of 790, but a single object at 800
            // leaves the minimum at 779.
            float bgMax = CURRENT_BG_MAX;
            float bgMin = CURRENT_BG_MIN;
            float objmax = CURRENT_OBJECT_MAX;
            float objMin = CURRENT_OBJECT_MIN;

            // If ObjectPool is not found, the loop is skipped and the plain midpoints are written.
            GameObject objectRoot = GameObject.Find("ObjectPool");
            if (objectRoot)
            {
                for (int i = 0; i < objectRoot.transform.childCount; i++)
                {
                    Transform child = objectRoot.transform.GetChild(i);
                    
                    // Only direct children of ObjectPool are scanned. A child counts only if it is
                    // active itself, is not named AmomentGamePartent, and has an ItemStatesControl
                    // somewhere beneath it.
                    if (child.gameObject.activeSelf &&  child.name != "AmomentGamePartent" && child.GetComponentInChildren<ItemStatesControl>())
                    {
                        int childCount = controller.controllerCommon.GetNowTransChildCountFrom(child);
                        type = child.GetComponentInChildren<ItemStatesControl>().publicType;
                        // The depth comes from the pool child's own position, not from the object
                        // that carries the ItemStatesControl.
                        zPos = child.position.z;
                        Debug.Log("name" + child.name + "这是" + zPos + "类型" + type);
                        // Types other than Object and BG are skipped and do not affect either
                        // range.
                        if (type == EnumController.ObjectType.Object)
                        {
                            if (zPos > objmax)
                            {
                                objmax = zPos;
                            }
                            if (zPos < objMin)
                            {
                                objMin = zPos;
                            }
                        }
                        else if (type == EnumController.ObjectType.BG)
                        {
                            if (zPos > bgMax)
                            {
                                bgMax = zPos;
                            }
                            if (zPos < bgMin)
                            {
                                bgMin = zPos;
                            }
                        }
                    }

                }
            }
            setData(bgMax, bgMin, objmax, objMin);
        }
        #endregion
    }
}
