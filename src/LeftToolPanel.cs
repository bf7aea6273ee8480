/*
 * Declares a MonoBehaviour component that holds no fields or behavior of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LeftToolPanel : MonoBehaviour
{
}
