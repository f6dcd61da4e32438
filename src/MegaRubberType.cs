using UnityEngine;

public enum MegaRubberType
{
	Custom,			// uses user supplied values
	SoftRubber,		// very soft
	HardRubber,		// not so soft
	Jelly,			// very stretchy
	SoftLatex,		// stretchy
}
