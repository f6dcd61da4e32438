/*
 * Plays a field's AR animation, its MegaPointCache animations and its audio, and pauses all of
 * them while the field's image marker is not tracked. Awake subscribes MarkerFound and MarkerLost
 * to the tracking events of the parent Field's image target. StartContent shows the content and
 * starts a timer coroutine. Restart, which also runs on disable, rewinds everything back to the
 * popup. The next button appears only when the timed animation has ended and the marker is visible
 * at the same moment.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

public class FieldARContent : MonoBehaviour
{
    public GameObject contentAR;
    public GameObject panelPopup;
    public GameObject btnNext;

    public AudioSource sourceSound;

    public float timeAnim;

    private bool isMarkerSeen;
    private bool isAnimEnded;

    private Animator contentAnimator;
    private MegaPointCache[] pointCacheAnimators;

    public void Awake()
    {
        // The true flags include inactive children, so components under a hidden contentAR are
        // still found.
        contentAnimator = GetComponentInChildren<Animator>(true);
        pointCacheAnimators = GetComponentsInChildren<MegaPointCache>(true);

        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingFound += MarkerFound;
        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingLost += MarkerLost;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            // Pressing K starts the content without a marker scan.
            StartContent();
        }
    }

    public void OnDisable()
    {
        Restart();
    }

    public void MarkerFound(GameObject go)
    {
        isMarkerSeen = true;

        contentAnimator.speed = 1;
        for (int i = 0; i < pointCacheAnimators.Length; i++)
        {
            pointCacheAnimators[i].speed = 1;
        }

        sourceSound.UnPause();

        // The button comes back only if the timed run already finished while tracking was away.
        btnNext.SetActive(isAnimEnded);
    }

    public void MarkerLost(GameObject go)
    {
        isMarkerSeen = false;

        contentAnimator.speed = 0;
        for (int i = 0; i < pointCacheAnimators.Length; i++)
        {
            pointCacheAnimators[i].speed = 0;
        }

        sourceSound.Pause();

        btnNext.SetActive(false);
    }

    public void StartContent()
    {
        contentAR.SetActive(true);
        panelPopup.SetActive(false);
        btnNext.SetActive(false);

        StartCoroutine(AnimContent());
        for (int i = 0; i < pointCacheAnimators.Length; i++)
        {
            pointCacheAnimators[i].animated = true;
        }

        sourceSound.Play();

        // Content started without a tracked marker begins frozen and resumes on MarkerFound.
        if (!isMarkerSeen)
        {
            MarkerLost(gameObject);
        }
    }

    public void Restart()
    {
        StopAllCoroutines();

        contentAR.SetActive(false);
        panelPopup.SetActive(true);
        btnNext.SetActive(false);

        // The Animator needs a "Reset" trigger. The point caches stop animating and are rewound to
        // time 0.
        contentAnimator.SetTrigger("Reset");
        for (int i = 0; i < pointCacheAnimators.Length; i++)
        {
            pointCacheAnimators[i].animated = false;
            pointCacheAnimators[i].time = 0;
        }

        sourceSound.Stop();

        isAnimEnded = false;
    }

    IEnumerator AnimContent()
    {
        float timer = 0;

        // timeAnim counts only seconds with the marker in view. For example, timeAnim 10 with 3 s
        // of lost tracking ends after about 13 s.
        while (timer < timeAnim)
        {
            if (isMarkerSeen)
            {
                timer += Time.deltaTime;
            }

            yield return null;
        }

        isAnimEnded = true;
        btnNext.SetActive(isMarkerSeen);
    }
}
