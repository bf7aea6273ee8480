/*
 * Acts only as a trigger: enabling it calls stores.OpenTutarials, then deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
using MVCS;

public class VideoWebsidePanel : MonoBehaviour
{
    private void OnEnable()
    {
        ControllerManager.Instance.stores.OpenTutarials();
        this.gameObject.SetActive(false);
    }
}
