// Stand-in for UniRx.Triggers (UniRx, Unity asset): the per-frame trigger of a component.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        // Unit once per frame while the component's GameObject is active; completes when the component is destroyed.
        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            return Observable.Create<Unit>(o => Observable.Frames.Add(() =>
            {
                if (component == null)
                {
                    o.OnCompleted();
                    return false;
                }
                if (component.gameObject.activeInHierarchy)
                    o.OnNext(Unit.Default);
                return true;
            }));
        }
    }
}
