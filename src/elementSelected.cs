/*
 * Empty MonoBehaviour with no members, so attaching it adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVCS;
using UnityEngine.EventSystems;

public class elementSelected : MonoBehaviour
{ 
 

}
