/*
 * Holds tag names as string constants; BGPanel's value, uiselect, differs from its name.
 */
using UnityEngine;

public class TagConstants 
{
	public const string Charactor = "Charactor";
	public const string BGPanel = "uiselect";
	public const string MainCamera = "MainCamera";
	public const string Untagged = "Untagged";
}
