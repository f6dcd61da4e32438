/*
 * Chooses the X axis, the Y axis, or both together as XY.
 */
using UnityEngine;

public enum MegaEffectAxis
{
	X,
	Y,
	XY,
}
