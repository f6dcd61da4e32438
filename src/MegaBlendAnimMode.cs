/*
 * Two blend modes; Replace is first, so it is the default value 0.
 */
using UnityEngine;

public enum MegaBlendAnimMode
{
	Replace,
	Additive, 
}
