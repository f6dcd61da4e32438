/*
 * Each channel is a distinct power of two, so channels combine as bit flags; All is 32767, the low
 * 15 bits, covering every defined flag.
 */
using UnityEngine;

public enum MegaModChannel
{
	None		=	0,
	Verts		=	1,
	UV			=	2,
	UV1			=	4,
	UV2			=	8,
	Normals		=	16,
	Tris		=	32,
	Col			=	64,
	Selection	=	128,
	All			=	32767
};
