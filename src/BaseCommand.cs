using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An entry of the undo stack (MVCS.CommandManager). CommandDescribe says what kind of step it is
/// ("删除物体", "多选删除", "垫子", "临时多选", "绑定", or null for a plain transform change) and
/// scenceNow the scene it was made in; the manager picks which member to call from those.
/// </summary>
public abstract class BaseCommand
{
    public GameObject GameObjectthis;
    public string CommandDescribe;
    public int scenceNow;
    /// <summary>Objects removed by a multi-delete.</summary>
    public List<GameObject> DelAllGameObject = new List<GameObject>();
    /// <summary>Objects of a temporary multi-selection.</summary>
    public List<GameObject> GameObjects = new List<GameObject>();
    /// <summary>Objects of a binding.</summary>
    public List<GameObject> AllGameObjects = new List<GameObject>();

    /// <summary>Puts the subject back into the state this command recorded.</summary>
    public abstract void RevocationCommand();

    public abstract void ExecuteCommand();

    /// <summary>Applies the recorded state to a re-created deleted object.</summary>
    public virtual void ExecuteDelAllItemCommand(GameObject newObject)
    {
    }

    /// <summary>Applies the recorded states, by index, to re-created deleted objects.</summary>
    public virtual void ExecuteDelAllItemCommand(List<GameObject> newObjects)
    {
    }

    /// <summary>Undoes a temporary multi-selection.</summary>
    public virtual void RemoveAllGameObjects()
    {
    }

    /// <summary>Undoes a binding: restores the recorded states onto the bound objects.</summary>
    public virtual void RemoveAllGameObjectsBing(List<GameObject> boundObjects)
    {
    }
}
