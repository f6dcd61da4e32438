/*
 * Two handle kinds, Position and Free; Position is the default value.
 */
using UnityEngine;

public enum MegaHandleType
{
	Position,
	Free,
}
