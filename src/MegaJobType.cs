/*
 * Five job kinds: the modifier itself, plus face and vertex normal and tangent calculations.
 */
using UnityEngine;

public enum MegaJobType
{
	Modifier,
	FaceNormalCalc,
	VertexNormalCalc,
	FaceTangentCalc,
	VertexTangentCalc,
}
