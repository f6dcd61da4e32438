using UnityEngine;

public enum MegaAttractType
{
	Attract,					// Move closer to the control
	Repulse,					// Move away from the control
	Rotate,						// Rotate about the control	
}
