/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
using System.Timers;
using UnityEngine.UI;
using UnityEngine;

public class DrawingBoard : MonoBehaviour
{
}
