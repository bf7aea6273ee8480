/*
 * Base for panels whose Start runs InitViews before InitListener, so listeners can use the views
 * just found.
 */
using UnityEngine;

namespace MVCS
{
    public abstract class BaseOtherItemPanel : MonoBehaviour
    {
        protected virtual void Start()
        {
            InitViews();
            InitListener();
        }
        protected abstract void InitViews();
        protected abstract void InitListener();


        public virtual void Rename(string name) { }
    }
}
