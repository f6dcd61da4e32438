/*
 * Shows the closing field. An end panel or a round panel appears on enable, then AR fireworks run
 * with a timed next button, and a firework sound with random pitch plays each time the live
 * particle count drops. Tracking events from the parent Field's image target pause and resume the
 * fireworks, and hide the next button while the marker is lost. The next button needs both the
 * 5-second wait after StartContent and a visible marker.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

public class FieldFinish : MonoBehaviour
{
    public GameObject panelEnd;
    public GameObject panelRound;
    public GameObject arContent;
    public GameObject btnNext;

    [Header("Fireworks")]
    public ParticleSystem fireworks;
    public AudioSource sourceSound;

    private int lastParticleCount = 0;
    private bool isFinished;
    private bool isMarkerSeen;

    public void Start()
    {
        // Subscribes in Start, so tracking events raised before this object's Start are not
        // received.
        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingFound += MarkerFound;
        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingLost += MarkerLost;
    }

    public void Update()
    {
        if (!arContent.activeSelf) { return; }

        FireworkSounds();
    }

    public void MarkerFound(GameObject go)
    {
        isMarkerSeen = true;

        fireworks.Play();

        btnNext.SetActive(isFinished);
    }

    public void MarkerLost(GameObject go)
    {
        isMarkerSeen = false;

        fireworks.Pause();

        btnNext.SetActive(false);
    }

    public void OnEnable()
    {
        // HOME games and round 1 show the end panel, and other rounds show the round panel.
        // GameManager.Instance is only read when the type is not HOME.
        if (Config.GAME_TYPE == GameType.HOME || GameManager.Instance.GetRoundNumber() == 1)
        {
            panelEnd.SetActive(true);
            panelRound.SetActive(false);
        }
        else
        {
            panelEnd.SetActive(false);
            panelRound.SetActive(true);
        }
    }

    public void StartContent()
    {
        arContent.SetActive(true);
        panelEnd.SetActive(false);
        panelRound.SetActive(false);

        StartCoroutine(AnimContent());
    }

    IEnumerator AnimContent()
    {
        // A fixed 5 s wait, which counts whether or not the marker is visible.
        yield return new WaitForSeconds(5);

        isFinished = true;

        btnNext.SetActive(isMarkerSeen);
    }

    private void FireworkSounds()
    {
        // A drop in live particles from one frame to the next plays one sound. For example, 40
        // then 35 plays once, and any rise plays nothing.
        int particleCount = fireworks.particleCount;
        if (particleCount < lastParticleCount)
        {
            // Random pitch (0.7–1.3) and volume (0.6–1) vary the repeated sound.
            sourceSound.pitch = Random.Range(0.7f, 1.3f);
            sourceSound.volume = Random.Range(0.6f, 1f);
            sourceSound.PlayOneShot(sourceSound.clip);
        }
        lastParticleCount = particleCount;
    }
}
