/*
 * Base for view panels: Start calls InitViews and then InitListener, so subclasses can rely on
 * their views being found before listeners use them; an override of Start must call base.Start to
 * keep this order.
 */
using UnityEngine;

namespace MVCS
{
    /// <summary>
    /// 继承MonoBehaviour，便于自行将View层挂载到需要的游戏对象上
    /// </summary>
    public abstract class UIPanel : MonoBehaviour
    {
        /// <summary>
        /// 在Start时期获取控制器
        /// 并将该模块作为控制器的属性，方便调用，完成视图层数据的绑定
        /// </summary>
        protected virtual void Start()
        {
            InitViews();
            InitListener();
        }

        //初始化视图
        protected abstract void InitViews();
        //初始化监听
        protected abstract void InitListener();

    }
}
