/*
 * Declares FaceEvent, a MonoBehaviour in the Manager namespace with no members.
 */
using UnityEngine;

namespace Manager
{
    public class FaceEvent : MonoBehaviour
    {
   
    }
}
