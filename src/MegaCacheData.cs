using System;
using UnityEngine;

/// <summary>
/// Cache data
/// </summary>
[Serializable]
public enum MegaCacheData
{
	Mesh,
	File,
	Image,
}
