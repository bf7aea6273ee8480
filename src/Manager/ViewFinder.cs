/*
 * A MonoBehaviour in the Manager namespace with no members of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Manager
{
	public class ViewFinder : MonoBehaviour
	{
	}

}
