/*
 * Ten sources: world or local position and rotation, scale, and angle-based readings.
 */
using UnityEngine;

public enum MegaLinkSrc
{
	Position,
	LocalPosition,
	Rotation,
	LocalRotation,
	Scale,
	DotRotation,
	Angle,
	RotationXY,
	RotationXZ,
	RotationYZ,
}
