using UnityEngine;

namespace MVCS
{
    /// <summary>
    /// Base of the MVCS scene singletons (ControllerManager, AllCameraControl). Instance is the
    /// instance that registered itself, or else the one found in the scene; none is created.
    /// </summary>
    public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T instance;

        public static T Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }
}
