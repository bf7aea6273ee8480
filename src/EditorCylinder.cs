/*
 * Cylinder kind of EditorObject that adds no members of its own.
 */
using UnityEngine;

public class EditorCylinder : EditorObject
{

}
