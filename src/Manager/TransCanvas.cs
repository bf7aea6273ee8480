/*
 * Declares an empty component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Manager {
    public class TransCanvas : MonoBehaviour {

    }
}
