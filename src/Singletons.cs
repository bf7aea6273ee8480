/*
 * Lazy per-type singleton. The first read of Instance creates a new GameObject named after T and
 * adds T to it, using a lock with a second null check so that only one is made. Once
 * OnApplicationQuit has run, Instance returns null instead of creating a new one.
 */
using UnityEngine;

public class Singletons<T> : MonoBehaviour where T : MonoBehaviour
{
    private static readonly object _lock = new object();

    private static T _instance;

    private static bool applicationQuit = false;

    public static T Instance
    {
        get
        {
            if (applicationQuit)
            {
                return default(T);
            }

            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();

                        singleton.name = typeof(T) + " Singleton";
                        _instance = singleton.AddComponent<T>();
                    }
                }
            }
            return _instance;
        }
    }

    public void OnApplicationQuit()
    {
        applicationQuit = true;
    }
}
