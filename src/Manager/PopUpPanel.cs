/*
 * A plain class, not a MonoBehaviour, with only an empty constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Manager;

namespace Manager
{
	public class PopUpPanel
	{


		public PopUpPanel ()
		{

		}

	}
}
