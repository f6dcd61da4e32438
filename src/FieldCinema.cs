/*
 * Plays a video from StreamingAssets on a plane over a tracked image marker, and pauses the video
 * and animation while the marker is lost. StartCinema hides the UI, shows the plane, and starts
 * the video and a timer that counts only visible time. After timeAnim visible seconds the next
 * button can appear. StopCinema stops the video, hides the plane and reports the field as ended
 * with 0. After SetFinished, marker detections no longer resume playback until StartCinema runs
 * again. Restart, which runs on disable, returns to the UI.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Video;
using Vuforia;

public class FieldCinema : MonoBehaviour
{
    public GameObject videoPlane;
    public GameObject ui;
    public GameObject btnNext;

    public string videoURL;

    public float timeAnim;

    private VideoPlayer vp;
    private bool isMarkerSeen;
    private bool isAnimEnded;

    private Animator contentAnimator;
    private bool isFinished;

    public void Awake()
    {
        vp = GetComponent<VideoPlayer>();
        // videoURL is a path relative to StreamingAssets. For example, "clip.mp4" becomes the
        // StreamingAssets path plus "/clip.mp4".
        vp.url = Application.streamingAssetsPath + "/" + videoURL;

        contentAnimator = GetComponentInChildren<Animator>(true);

        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingFound += MarkerFound;
        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingLost += MarkerLost;
    }

    public void OnDisable()
    {
        Restart();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            StartCinema();
        }

        // T and G simulate marker found and marker lost from the keyboard. They pass a new
        // GameObject as the argument, which MarkerFound and MarkerLost do not read.
        if (Input.GetKeyDown(KeyCode.T))
        {
            MarkerFound(new GameObject());
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            MarkerLost(new GameObject());
        }
    }

    public void MarkerFound(GameObject go)
    {
        // Once SetFinished has run, a re-detected marker leaves the video, the animator and the
        // button paused.
        if (!isFinished)
        {
            isMarkerSeen = true;

            contentAnimator.speed = 1;

            // The video resumes only while the plane is shown, so a detection before StartCinema
            // or after StopCinema plays nothing.
            if (videoPlane.activeSelf)
            {
                vp.Play();
            }

            btnNext.SetActive(isAnimEnded);
        }
    }

    public void MarkerLost(GameObject go)
    {
        isMarkerSeen = false;

        contentAnimator.speed = 0;

        vp.Pause();

        btnNext.SetActive(false);
    }

    public void StartCinema()
    {
        isFinished = false;

        ui.SetActive(false);
        videoPlane.SetActive(true);
        btnNext.SetActive(false);

        vp.Play();

        StartCoroutine(AnimContent());

        // Without a tracked marker, the video and animation start paused.
        if (!isMarkerSeen)
        {
            MarkerLost(gameObject);
        }
    }

    public void StopCinema()
    {
        StartCoroutine(StopCinemaWithDelay());
    }

    private void Restart()
    {
        StopAllCoroutines();

        videoPlane.SetActive(false);
        ui.SetActive(true);
        btnNext.SetActive(false);

        // The child Animator needs a "Reset" trigger.
        contentAnimator.SetTrigger("Reset");

        isAnimEnded = false;
    }

    IEnumerator StopCinemaWithDelay()
    {
        // Stops the video first, hides the plane 0.1 s later, and reports the end 0.1 s after
        // that.
        vp.Stop();

        yield return new WaitForSeconds(0.1f);

        videoPlane.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        // FieldEnded(0) is skipped when no GameManager exists.
        if (GameManager.Instance != null)
        {
            GameManager.Instance.FieldEnded(0);
        }
    }

    IEnumerator AnimContent()
    {
        float timer = 0;

        // The timer advances only while the marker is tracked, so timeAnim measures visible
        // seconds.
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

    public void SetFinished()
    {
        isFinished = true;
    }
}
