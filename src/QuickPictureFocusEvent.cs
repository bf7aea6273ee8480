/*
 * Holds a focus field and a helper that tints an object's Image gray.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class QuickPictureFocusEvent : MonoBehaviour
{
    bool isFoucs;

    void Start()
    {
    }

    void StateChange(GameObject selectGo)
    {
        selectGo.GetComponent<Image>().color = Color.gray;
    }

}
