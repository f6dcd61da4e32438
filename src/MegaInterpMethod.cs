using UnityEngine;

public enum MegaInterpMethod
{
	None,
	Linear,
	Bez,	// requires tangents in and out and uses bezier to find new values
}
