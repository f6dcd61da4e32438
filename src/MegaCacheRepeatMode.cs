/*
 * Serializable repeat modes (Loop, Clamp, PingPong), so Unity can store the choice in serialized
 * fields.
 */
using System;
using UnityEngine;

[Serializable]
public enum MegaCacheRepeatMode	
{
	Loop,
	Clamp,
	PingPong,
}
