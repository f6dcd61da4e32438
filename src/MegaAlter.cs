using UnityEngine;

public enum MegaAlter
{
	Offset=0,	// simply move points around
	Scale,		// scale points around about a point
	Both,		// Scale then offset
}
