/*
 * Volume shape, either Box or Sphere, numbered 0 and 1.
 */
using UnityEngine;

public enum MegaVolumeType
{
	Box,
	Sphere,
}
