using UnityEngine;
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(AudioSource))]
public class DiceSound : MonoBehaviour
{
  private AudioSource source;

  public void Awake()
  {
    source = GetComponent<AudioSource>();
  }

  public void OnCollisionEnter(Collision collision)
  {
    source.pitch = Random.Range(0.8f, 1.2f);
    // Volume follows impact strength, and Unity clamps it to 1, so impulse 0.05 gives 0.5 while
    // 0.1 or more plays at full volume.
    source.volume = collision.impulse.magnitude * 10;
    source.Play();
  }
}
