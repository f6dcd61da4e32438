using System;
using UnityEngine;

/// <summary>
/// Enum controling generated normal smooth groups
/// </summary>
public enum MegaHoseSmooth
{
	SMOOTHALL,		// Smooth entire Structure
	SMOOTHNONE,		// no Smoothing
	SMOOTHSIDES,	// Smooth round or Square side, but end caps smooth by themselves
	SMOOTHSEGS,		// smooth sides segment by segment
}
