/*
 * Turns off keyboard and gamepad navigation for every Toggle directly under the ScrollRect's
 * content. The change runs once, on the first EveryUpdate frame, not in Start itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;



/// <summary>
/// 设置toggle的上下键无效
/// </summary>
public class ToogleNavigation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Transform content = GetComponent<ScrollRect>().content;

        Observable.EveryUpdate()
            .First()
            .Subscribe((_)=> {
                // Only direct children of content are visited, not deeper descendants.
                foreach (Transform eachChild in content)
                {
                    Toggle toggle = eachChild.GetComponent<Toggle>();
                    Navigation nav = new Navigation();
                    nav.mode = Navigation.Mode.None;
                    toggle.navigation = nav;
                }
            });
    }
}
