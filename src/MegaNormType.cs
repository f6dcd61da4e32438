using UnityEngine;

public enum MegaNormType
{
	Normals,		// source on normals
	Vertices,		// source on the vertices themselves
	Average,		// source on average of normals of faces a vertex is shared between
}
