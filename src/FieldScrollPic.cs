/*
 * Runs a timed search: on enable it loads a fresh picture from ScrollPicGameManager and places the
 * target button at that content's position. StartGame runs a coroutine that offsets the picture at
 * random, plays a looping clock and counts down until time runs out or the target is pressed. The
 * flag set by that button picks the end panel. Disabling stops the countdown, resets the panels
 * and releases the picture.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class FieldScrollPic : MonoBehaviour
{

    [HeaderAttribute("Logic parameters")]
    public float searchTime;

    [HeaderAttribute("UI")]
    public RectTransform transformPicture;

    public UnityEngine.UI.Button btnTarget;
    public UnityEngine.UI.Text textTimer;
    public GameObject panelStart, panelGame, panelHelp, panelEndWin, panelEndLost;

    [HeaderAttribute("Sound")]
    public AudioSource clockAudioSource;
    public AudioClip clockSound, endSound;

    private bool targetFinded = false;
    private Sprite currentPicture;

    public void Start()
    {

        // Pressing the target only sets the flag; the coroutine sees it on its next frame and
        // leaves the loop.
        btnTarget.onClick.AddListener(() => targetFinded = true);
    }

    public void OnEnable()
    {
		Resources.UnloadUnusedAssets ();
        // Shows the full time before the game starts; searchTime 90 is shown as 01:30.
        textTimer.text = System.TimeSpan.FromSeconds(System.Math.Round(searchTime)).ToString(@"mm\:ss");

        ScrollPicGameManager.ScrollPicGameContent content = ScrollPicGameManager.Instance.GetNewContent();

        currentPicture = Resources.Load<Sprite>(content.img);
        Debug.Log("Loaded sprite: " + currentPicture);
				transformPicture.GetComponent<UnityEngine.UI.Image> ().sprite = null;
        transformPicture.GetComponent<UnityEngine.UI.Image>().sprite = currentPicture;
        Debug.Log("Sprite: " + transformPicture.GetComponent<UnityEngine.UI.Image>().sprite);
        btnTarget.GetComponent<RectTransform>().anchoredPosition = new Vector2(content.locationX, content.locationY);
    }

    public void OnDisable()
    {
        Restart();
    }

    public void StartGame()
    {
        StartCoroutine(ScrollPicLogic());
    }

    public void StartScrollPicGame()
    {
        panelStart.SetActive(false);
        panelGame.SetActive(true);
    }

    public void Restart()
    {
        StopAllCoroutines();

        panelStart.SetActive(true);
        panelGame.SetActive(false);
        panelHelp.SetActive(true);
        panelEndWin.SetActive(false);
        panelEndLost.SetActive(false);

        targetFinded = false;
				// The image and field references are cleared before UnloadUnusedAssets so the
				// previous sprite is no longer referenced and can be released.
				transformPicture.GetComponent<UnityEngine.UI.Image>().sprite = null;
        currentPicture = null;

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Logic of scrollpic game
    /// </summary>
    /// <returns></returns>
    private IEnumerator ScrollPicLogic()
    {

        //Init clock
        clockAudioSource.clip = clockSound;
        clockAudioSource.loop = true;
        clockAudioSource.Play();

        //Init start position
        Vector2 randomArea = new Vector2((transformPicture.sizeDelta.x - Screen.width) / 2, (transformPicture.sizeDelta.y - Screen.height) / 2);

        transformPicture.anchoredPosition = new Vector2(Random.Range(-randomArea.x, randomArea.x), Random.Range(-randomArea.y, randomArea.y));
        textTimer.text = System.TimeSpan.FromSeconds(System.Math.Round(searchTime)).ToString(@"mm\:ss");

        float timer = Time.time;

        while (Time.time - timer < searchTime && !targetFinded)
        {
            // Remaining seconds are rounded for display: searchTime 60 with 12.4 seconds elapsed
            // gives round(47.6) = 48, shown as 00:48.
            textTimer.text = System.TimeSpan.FromSeconds(System.Math.Round(searchTime - (Time.time - timer))).ToString(@"mm\:ss");
            yield return null;
        }

        // The last frame drawn inside the loop can still show a second left, so a timeout forces
        // zero.
        if (!targetFinded) textTimer.text = "00:00";

        clockAudioSource.loop = false;

        if (endSound != null)
        {
            clockAudioSource.clip = endSound;
            clockAudioSource.Play();
        }

        panelEndWin.SetActive(targetFinded);
        panelEndLost.SetActive(!targetFinded);
    }
}
