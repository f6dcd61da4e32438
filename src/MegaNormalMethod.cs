using UnityEngine;

public enum MegaNormalMethod
{
	Unity,	// normals are recalclated by Unity
	Mega,	// normals for the modifier are recalculated over entire mesh
}
