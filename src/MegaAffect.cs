//------------------------------------------
//			Affect enum
//------------------------------------------
using UnityEngine;

/// <summary>
/// Eight choices: one axis, a pair of axes, all three, or None.
/// </summary>
public enum MegaAffect
{
	X,
	Y,
	Z,
	XY,
	XZ,
	YZ,
	XYZ,
	None,
};
