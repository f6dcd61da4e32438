/*
 * Same Loop, Clamp and PingPong members as MegaCacheRepeatMode, without the Serializable
 * attribute.
 */
using UnityEngine;

public enum MegaRepeatMode
{
	Loop,
	Clamp,
	PingPong,
}
