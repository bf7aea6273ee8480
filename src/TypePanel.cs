/*
 * Declares an empty component that has no fields or methods.
 */
using UnityEngine;
using MVCS;
using Tools;
using DG.Tweening;
using UnityEngine.UI;

	public class TypePanel : MonoBehaviour 
	{
	}
