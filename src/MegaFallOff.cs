/*
 * Three falloff choices, Gauss, Linear and Point, numbered 0 to 2.
 */
using UnityEngine;

public enum MegaFallOff
{
	Gauss,
	Linear,
	Point,
}
