using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Manager;
using OPS.Obfuscator.Attribute;

namespace Manager
{
	/// <summary>
	/// Plain class with no members beyond an empty constructor.
	/// </summary>
	public class TransCtrlPanel
	{


		public TransCtrlPanel ()
		{

		}

	}
}
