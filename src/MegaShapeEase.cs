/*
 * Easing choice between Linear and Sine, numbered 0 and 1.
 */
using UnityEngine;

public enum MegaShapeEase
{
	Linear,
	Sine,
}
