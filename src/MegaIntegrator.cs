#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public enum MegaIntegrator { Euler, Verlet, VerletTimeCorrected, MidPoint };
