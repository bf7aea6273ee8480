// Stand-in for NprEffects (Unity asset "NPR Effects", outline image effect): a component switched on and off; nothing is rendered.
using UnityEngine;

public class NprEffects : MonoBehaviour
{
}
