using UnityEngine;

/// <summary>
/// MeshShapeType
/// </summary>
public enum MeshShapeType
{
	Fill,
	Tube,
	Box,
	Ribbon,
}
