/*
 * Gives each MonoBehaviour subclass one shared instance, found in the scene on first access or, if
 * none exists, created on a GameObject named after the type and kept across scene loads.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                // With duplicates present a warning is logged and the first one found is kept;
                // only a newly created holder is marked DontDestroyOnLoad, and a scene-found
                // instance is not.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    Debug.LogWarning("More than 1");
                    return _instance;
                }
                if (_instance == null)
                {
                    string instanceName = typeof(T).Name;
                    Debug.Log(instanceName);
                    // An existing object named after the type, e.g. GameManager, gets the
                    // component instead of a new object being made.
                    GameObject instanceGo = GameObject.Find(instanceName);
                    if (!instanceGo)
                    {
                        instanceGo = new GameObject(instanceName);
                    }
                    _instance = instanceGo.AddComponent<T>();
                    DontDestroyOnLoad(instanceGo);
                }
            }
            return _instance;
        }
    }

    protected virtual void OnDestroy()
    {
    }
}
