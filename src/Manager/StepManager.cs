/*
 * Forwards undo and redo to RecordStepManager, each with a callback that makes the GameManager
 * singleton recycle every item; when that callback runs is up to RecordStepManager.
 */
using MVCS;
using UnityEngine;
namespace Manager
{
    public class StepManager : MonoBehaviour
    {
        void Start()
        {
        }

        void Undo()
        {
            RecordStepManager.Undo(() => {
                MonoSingleton<GameManager>.Instance.RecycleAllItem();
            });
        }

        void Redo()
        {
            RecordStepManager.Redo(() =>
            {
                MonoSingleton<GameManager>.Instance.RecycleAllItem();
            });
        }
    }
}
