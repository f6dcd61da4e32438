/*
 * Groups a bounding box, offset, modifier set and GameObject into one copied value.
 */
using UnityEngine;

public struct MegaModContext
{
	public MegaBox3	bbox;
	public Vector3	Offset;
	public MegaModifiers	mod;
	public GameObject	go;
}
