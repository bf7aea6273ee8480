/*
 * Base class for UI panels. Start runs InitViews and then InitListener, so subclasses resolve
 * their child references before wiring handlers to them. mUIRootManager lazily finds and caches
 * the nearest UIRootManager among the parents.
 */
using UnityEngine;

namespace Manager
{
    /// <summary>
    /// UI面板基类
    /// </summary>
    public abstract class UIPanel : MonoBehaviour
    {
        private UIRootManager mPrivateUIRootManager;

        protected UIRootManager mUIRootManager
        {
            get
            {
                if (!mPrivateUIRootManager)
                {
                    mPrivateUIRootManager = GetComponentInParent<UIRootManager>();
                }
                return mPrivateUIRootManager;
            }
        }

        protected virtual void Start()
        {
            InitViews();
            InitListener();
        }

        protected abstract void InitViews();
        protected abstract void InitListener();
    }
}
