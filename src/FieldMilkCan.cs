/*
 * Plays a milk-can AR sequence, then a message that flies toward the camera, and ends the field
 * with a jump target tied to a randomly chosen end label. StartContent hides the popup and starts
 * the audio and the MilkCanLogic coroutine. Tracking events from the parent Field's image target
 * pause and resume the animation and audio. OnFieldEnd reports jumpTargetField at the chosen index
 * to GameManager. Restart, which runs on disable, brings back the popup.
 */
using System.Collections;
using UnityEngine;
using Vuforia;

public class FieldMilkCan : MonoBehaviour
{
    [Header("Animation")]
    public GameObject contentAR;
    public Transform transformMessage;
    public float messageFlySpeed;

    [Header("UI")]
    public GameObject panelPopup;
    /// <summary>
    /// Selects a block of three entries in panelEndLabels and in jumpTargetField. Both arrays need
    /// at least groupIndex*3+3 entries.
    /// </summary>
    public int groupIndex;
    public GameObject[] panelEndLabels;
    public int[] jumpTargetField;

    [Header("References")]
    public AudioSource sourceSound;

    private bool isMarkerSeen;

    private Animator contentAnimator;
    private int selectedMail;

    public void Awake()
    {
        // Found with inactive children included, because contentAR is hidden right after.
        contentAnimator = contentAR.GetComponentInChildren<Animator>(true);

        contentAR.SetActive(false);

        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingFound += MarkerFound;
        GetComponentInParent<Field>().imageTarget.GetComponent<CustomTrackableEventHandler>().OnTrackingLost += MarkerLost;
    }

    public void OnDisable()
    {
        Restart();
    }

    public void MarkerFound(GameObject go)
    {
        isMarkerSeen = true;

        contentAnimator.speed = 1;

        sourceSound.UnPause();
    }

    public void MarkerLost(GameObject go)
    {
        isMarkerSeen = false;

        contentAnimator.speed = 0;

        sourceSound.Pause();
    }

    public void StartContent()
    {
        panelPopup.SetActive(false);

        sourceSound.Play();

        StartCoroutine(MilkCanLogic());
        if (!isMarkerSeen)
        {
            MarkerLost(gameObject);
        }
    }

    public void OnFieldEnd()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.FieldEnded(jumpTargetField[selectedMail]);
        }
    }

    public void Restart()
    {
        StopAllCoroutines();

        // Re-enabled because MilkCanLogic disables the animator before the fly-in.
        contentAnimator.enabled = true;
        contentAnimator.SetTrigger("Reset");

        contentAR.SetActive(false);
        // Hides the label chosen by the last run. Before any run, this is index 0.
        panelEndLabels[selectedMail].SetActive(false);
        panelPopup.SetActive(true);
    }

    IEnumerator MilkCanLogic()
    {
        contentAR.SetActive(true);

        float timer = 0;
        // Fifteen seconds of visible time, counted only while the marker is tracked.
        float timeAnim = 15;

        while (timer < timeAnim)
        {
            if (isMarkerSeen)
            {
                timer += Time.deltaTime;
            }

            yield return null;
        }

        // With the animator off, the animation no longer drives transformMessage, and the loop
        // below moves it instead.
        contentAnimator.enabled = false;
        if (Camera.main != null)
        {
            // Moves the message toward the camera until it is within 10% of this object's distance
            // to the camera, rechecked every frame. For example, an object 2 m away stops the
            // message about 0.2 m from the camera.
            while (Vector3.Distance(transformMessage.position, Camera.main.transform.position) > Vector3.Distance(transform.position, Camera.main.transform.position) * 0.1f)
            {
                transformMessage.position = Vector3.MoveTowards(transformMessage.position, Camera.main.transform.position, messageFlySpeed * Time.deltaTime);
                yield return null;
            }
        }

        // Random.Range(0, 3) gives 0 to 2, so groupIndex 1 picks index 3, 4 or 5.
        selectedMail = groupIndex * 3 + Random.Range(0, 3);
        panelEndLabels[selectedMail].SetActive(true);
    }
}
