/*
 * Names the three coordinate axes, numbered 0 to 2 in declaration order.
 */
using UnityEngine;

public enum MegaAxis
{
	X,
	Y,
	Z,
}
