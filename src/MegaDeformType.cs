using System;
using UnityEngine;

/// <summary>
/// Deform Type
/// </summary>
public enum MegaDeformType
{
	Old,		// Older version of the deform code
	RayCast,	// newer version that raycast the deformer onto the objects mesh rather than using bounding box
	NearPoint,	// Newer version
}
