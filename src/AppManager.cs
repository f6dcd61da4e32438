/*
 * Keeps one persistent instance that records a stack of scene build indices: LoadScene pushes onto
 * it and LoadLastScene pops it, so the Cancel input can step back through the history. When a
 * loading image is assigned, scene changes and quitting first fade it to opaque, and each new
 * instance's Awake fades it out again. It also applies the orientation settings, adds a click
 * sound to the buttons found at Awake and polls internet reachability on a fixed interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class AppManager : MonoBehaviour
{
    /// <summary>
    /// Points at the newest instance, because Awake replaces any older one.
    /// </summary>
    public static AppManager Instance = null;

    [Header("Back Button")]
    public returnType backCommandMethod;
    public UnityEvent backCommandOnInvoke;

    [Header("Loading Screen")]
    public Image loadingScreen;
    public RectTransform loadingIcon;
    public Image loadingBar;

    [Header("Default Button Sound")]
    public AudioClip buttonAudio;

    [Header("Network connection")]
    public NetworkReachability networkReachabilityType;

    [Header("Orientation")]
    public bool overrideOrientation;
    public ScreenOrientation newOrientation;
    public bool autoRotationPortrait;
    public bool autoRotationDown;
    public bool autoRotationLeft;
    public bool autoRotationRight;

    public float fadeTime = 1f;
    public float networkReachabilityUpdateInterval = 60f;

    public bool networkIsReachable { get; private set; }

    /// <summary>
    /// Holds boxed int build indices. Awake seeds scene 0 and LoadLastScene never pops the last
    /// entry, so Peek always has a value once Awake has run.
    /// </summary>
    private Stack lastLoadedScenes;
    private AudioSource sound;

    public void Awake()
    {
        // Create new singleton instance or destroy and reinitalize instance
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            lastLoadedScenes = new Stack();
        }
        // A newer instance replaces the older one but takes over its scene history.
        if (Instance != this)
        {
            lastLoadedScenes = Instance.lastLoadedScenes;
            // Destroying the old object also ends its coroutines, such as the reachability poll,
            // and this instance starts its own below.
            Destroy(Instance.gameObject);
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        // Seeds the history with build index 0 so that Peek never runs on an empty stack.
        if (lastLoadedScenes.Count == 0)
            lastLoadedScenes.Push(0);

        // Setting NotReachable as the threshold turns polling off, and networkIsReachable then
        // stays false.
        if (networkReachabilityType != NetworkReachability.NotReachable)
            StartCoroutine(UpdateNetworkReachability());

        if (overrideOrientation)
        {
            Screen.orientation = newOrientation;
            // The per-direction autorotate flags only matter when AutoRotation is chosen.
            if (newOrientation == ScreenOrientation.AutoRotation)
            {
                Screen.autorotateToPortrait = autoRotationPortrait;
                Screen.autorotateToPortraitUpsideDown = autoRotationDown;
                Screen.autorotateToLandscapeLeft = autoRotationLeft;
                Screen.autorotateToLandscapeRight = autoRotationRight;
            }
        }

        if (loadingScreen)
            StartCoroutine(UnFade());
        if (buttonAudio != null)
        {
            // GetComponent's result is used directly, so an AudioSource must be on this object
            // whenever buttonAudio is set.
            sound = GetComponent<AudioSource>();
            sound.clip = buttonAudio;

            // Only active buttons that exist at this moment get the sound; buttons in scenes
            // loaded later get none from this loop.
            Button[] btns = Object.FindObjectsOfType<Button>();
            foreach (Button btn in btns)
            {
                btn.onClick.AddListener(() =>
                {
                    sound.Play();
                });
            }
        }
    }

    public void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            switch (backCommandMethod)
            {
                case returnType.LastScene:
                    LoadLastScene();
                    break;
                case returnType.MenuScene:
                    break;
                case returnType.Event:
                    backCommandOnInvoke.Invoke();
                    break;
                case returnType.Quit:
                    QuitApp();
                    break;
                default:
                    break;
            }
        }
    }

    public void LoadScene(int index)
    {
        // A scene equal to the top is not pushed again: with [0,2] on the stack, LoadScene(2)
        // leaves it unchanged and LoadScene(3) gives [0,2,3].
        if ((int)lastLoadedScenes.Peek() != index)
            lastLoadedScenes.Push(index);

        // The EventSystem under this persistent object is removed before the new scene starts
        // loading.
        Destroy(GetComponentInChildren<EventSystem>().gameObject);

        if (!loadingScreen)
            SceneManager.LoadScene(index);
        else
            StartCoroutine(FadeAndLoad(index));

    }

    public void LoadSceneWithDelay(int index)
    {
        StartCoroutine(DelayedLoad(index));
    }

    /// <summary>
    /// With [0,2,3], Pop leaves [0,2] and LoadScene(2) finds 2 on top, so nothing is pushed again;
    /// with only one entry the call does nothing.
    /// </summary>
    public void LoadLastScene()
    {
        if (lastLoadedScenes.Count == 1)
            return;
        // remove current page from stack
        lastLoadedScenes.Pop();
        // load last scene again
        LoadScene((int)lastLoadedScenes.Peek());
    }

    public int GetCurrentSceneIndex()
    {
        return (int)lastLoadedScenes.Peek();
    }

    public void GoToURL(string url)
    {
        Application.OpenURL(url);
    }

    public void QuitApp()
    {
        if (!loadingScreen)
            Application.Quit();
        else
            StartCoroutine(FadeAndQuit());
    }

    /// <summary>
    /// Alpha falls by deltaTime/fadeTime each frame: with fadeTime 1 and a 0.02 s frame, it goes
    /// from 1 to 0.98 and ends after about 50 frames.
    /// </summary>
    private IEnumerator UnFade()
    {
        loadingScreen.gameObject.SetActive(true);
        if (loadingIcon)
            loadingIcon.gameObject.SetActive(false);

        // The loop stops at the first alpha at or below zero, so the final value can be slightly
        // negative.
        while (loadingScreen.color.a > 0)
        {
            loadingScreen.color = new Color(loadingScreen.color.r, loadingScreen.color.g, loadingScreen.color.b, loadingScreen.color.a - (Time.deltaTime / fadeTime));
            yield return null;
        }

        loadingScreen.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades in the same way UnFade fades out, then shows the icon and turns it 30 degrees about
    /// the z axis each frame, not scaled by time, until the load completes.
    /// </summary>
    private IEnumerator FadeAndLoad(int levelIndex)
    {
        loadingScreen.gameObject.SetActive(true);

        while (loadingScreen.color.a < 1)
        {
            loadingScreen.color = new Color(loadingScreen.color.r, loadingScreen.color.g, loadingScreen.color.b, loadingScreen.color.a + (Time.deltaTime / fadeTime));
            yield return null;
        }

        if (loadingIcon)
            loadingIcon.gameObject.SetActive(true);

        AsyncOperation async = SceneManager.LoadSceneAsync(levelIndex);
        while (!async.isDone)
        {
            if (loadingIcon)
                loadingIcon.Rotate(Vector3.back * 30);
            yield return null;
        }
    }

    /// <summary>
    /// Updates the history like LoadScene, keeps the bar hidden for one second, disables the first
    /// Animator found, then fills the bar from the load's progress; loadingBar must be assigned.
    /// </summary>
    private IEnumerator DelayedLoad(int levelIndex)
    {
        if ((int)lastLoadedScenes.Peek() != levelIndex)
            lastLoadedScenes.Push(levelIndex);

        Destroy(GetComponentInChildren<EventSystem>().gameObject);

        loadingBar.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        FindObjectOfType<Animator>().enabled = false;
        loadingBar.gameObject.SetActive(true);

        AsyncOperation async = SceneManager.LoadSceneAsync(levelIndex);
        while (!async.isDone)
        {
            loadingBar.fillAmount = async.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Quits only after the loading image reaches full opacity.
    /// </summary>
    private IEnumerator FadeAndQuit()
    {
        loadingScreen.gameObject.SetActive(true);

        while (loadingScreen.color.a < 1)
        {
            loadingScreen.color = new Color(loadingScreen.color.r, loadingScreen.color.g, loadingScreen.color.b, loadingScreen.color.a + (Time.deltaTime / fadeTime));
            yield return null;
        }

        Application.Quit();
    }

    IEnumerator UpdateNetworkReachability()
    {
        // Compares enum order, where NotReachable < carrier data < local area network: a carrier
        // threshold accepts Wi-Fi too, while a local area threshold rejects carrier data.
        networkIsReachable = Application.internetReachability >= networkReachabilityType;
        Debug.Log(networkIsReachable);

        yield return new WaitForSeconds(networkReachabilityUpdateInterval);
        // Each run starts its successor and then ends, so only one poll is active at a time.
        StartCoroutine(UpdateNetworkReachability());
    }

    public enum returnType
    {
        /// <summary>
        /// Chooses how Update reacts to the Cancel button.
        /// </summary>
        None, MenuScene, LastScene, Event, Quit
    }
}
