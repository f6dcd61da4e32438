/*
 * Runs a fortune wheel. After StartFortuneWheelGame, the wheel gets a random spin, and once it
 * slows below wheelStopThreshold a result panel is shown. That panel is picked at random, not from
 * the wheel's angle. The coroutine starts on enable and waits for onRotate. Restart, on disable,
 * stops it and resets the wheel, the panels and the animator, so each enable allows one spin.
 */
using System.Collections;
using UnityEngine;

public class FieldFortuneWheel : MonoBehaviour
{
    [Header("Animation")]
    public Animator animatorContent;
    public Rigidbody physicWheel;
    public float wheelStartSpeed;
    public float wheelStopThreshold;

    [Header("UI")]
    public GameObject panelStart;
    public GameObject[] wheelResultPanels;
    public AudioSource sourceSound;

    private bool onRotate;

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.K))
        {
            StartFortuneWheelGame();
        }
    }

    public void OnEnable()
    {
        StartCoroutine(FortuneWheelLogic());
    }

    public void OnDisable()
    {
        Restart();
    }

    public void StartFortuneWheelGame()
    {
        // Turns on marker tracking through GameManager before the spin is allowed.
        GameManager.Instance.EnableVuforiaTracking();

        onRotate = true;
    }

    public void Restart()
    {
        StopAllCoroutines();

        physicWheel.angularVelocity = Vector3.zero;

        onRotate = false;

        panelStart.SetActive(true);
        for (int i = 0; i < wheelResultPanels.Length; i++)
        {
            wheelResultPanels[i].SetActive(false);
        }
        animatorContent.SetTrigger("Reset");
    }

    IEnumerator FortuneWheelLogic()
    {
        while (!onRotate)
        {
            yield return null;
        }

        panelStart.SetActive(false);

        // VelocityChange ignores mass. The spin is 10% to 100% of wheelStartSpeed about the
        // wheel's forward axis, so a speed of 20 gives 2 to 20.
        physicWheel.AddTorque(physicWheel.transform.forward * (wheelStartSpeed * Random.Range(0.1f, 1f)), ForceMode.VelocityChange);
        sourceSound.Play();

        // The result appears no sooner than 5 s after the spin starts.
        yield return new WaitForSeconds(5);

        while (physicWheel.angularVelocity.magnitude > wheelStopThreshold)
        {
            yield return null;
        }

        // Integer Random.Range excludes the upper bound, so every panel index can be chosen.
        wheelResultPanels[Random.Range(0, wheelResultPanels.Length)].SetActive(true);
    }
}
