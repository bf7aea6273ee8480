/*
 * Declares a MonoBehaviour with no members or behaviour.
 */
using UnityEngine;
namespace Manager{
public class UIItemStatus : MonoBehaviour {
}
}
