/*
 * Emits a single particle from the system at the given array index.
 */
using UnityEngine;

public class EmitParticle : MonoBehaviour
{
    public ParticleSystem[] particles;

    public void EmitOneShot(int i)
    {
        particles[i].Emit(1);
    }
}
