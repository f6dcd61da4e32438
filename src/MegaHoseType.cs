using System;
using UnityEngine;

/// <summary>
/// Enum for shape of hose structure, round, rectangle or d shape
/// </summary>
public enum MegaHoseType
{
	Round,
	Rectangle,
	DSection,
}
