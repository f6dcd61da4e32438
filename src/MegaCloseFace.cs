/*
 * Value type pairing a face index with a float distance, copied on assignment.
 */
using UnityEngine;

public struct MegaCloseFace
{
	public int	face;
	public float	dist;
}
