/// <summary>
/// Global access to the one scene instance of a component type: global-namespace callers reach
/// ControllerManager through Singleton&lt;ControllerManager&gt;.Instance. The instance is found in the
/// scene on first use and found again once it is destroyed; ControllerManager registers itself here
/// in Awake, so this and MVCS.Singleton&lt;ControllerManager&gt;.Instance hand out the same object.
/// </summary>
public abstract class Singleton<T> where T : UnityEngine.Object
{
    private static T instance;

    protected Singleton()
    {
    }

    public static T Instance
    {
        get
        {
            // If no instance is in the scene, the getter returns null and searches again on every
            // read; unlike MonoSingleton, it never creates one.
            if (!instance)
            {
                instance = UnityEngine.Object.FindObjectOfType<T>();
            }
            return instance;
        }
        // Only code in the same assembly can assign. An assigned object that is later destroyed is
        // replaced by a fresh scene search on the next read.
        internal set
        {
            instance = value;
        }
    }
}
