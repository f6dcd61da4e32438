using UnityEngine;

public enum MegaMorphAnimType
{
	Bezier,	// bezier - with access to in and out tangents
	Hermite,	// hermite - standard Catmull-Clark stuff
}
