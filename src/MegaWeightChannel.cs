/*
 * Same colour channels as MegaChannel, plus None with value 4.
 */
using UnityEngine;

public enum MegaWeightChannel
{
	Red,
	Green,
	Blue,
	Alpha,
	None,
}
