/*
 * Drives the game without a device, from typed commands. The constructor resets the engine,
 * registers the scene builders, loads scene 0 and runs one frame. Command then turns each line
 * into input, camera images, tracking changes or frames. Input is written into Input or the camera
 * device before a frame, so the next Engine.Frame reads it. Click, toggle, type, swipe, touch5,
 * key and back run that frame themselves, unless Use finds the loading screen up; the other
 * commands only change state for later frames. Frame waits for worker-thread actions counted in
 * Loom.running and, when paced, sleeps to hold real time to frameTime per frame.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

/// <summary>
/// Does the engine's part: registers the scenes, loads scene 0 and plays it from typed commands.
/// </summary>
public class Host
{
    /// <summary>
    /// Game seconds per frame, passed to Engine.Frame; wait and swipe also divide seconds by it to
    /// get a frame count.
    /// </summary>
    private readonly float frameTime;
    /// <summary>
    /// When false, frames run back to back with no sleep.
    /// </summary>
    private readonly bool paced;
    private readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// Clock time in milliseconds at which the next paced frame is due; it starts at 0 and never
    /// moves back.
    /// </summary>
    private double nextFrame;

    /// <summary>
    /// Set by quit and by Application.quitting; Program stops reading lines and wait stops framing
    /// once it is true.
    /// </summary>
    public bool stopped { get; private set; }

    /// <summary>
    /// A frame stands for frameTime seconds of game time; paced, it also takes that long.
    /// </summary>
    public Host(float frameTime = 1f / 30, bool paced = true)
    {
        this.frameTime = frameTime;
        this.paced = paced;
        // Invariant culture makes float parsing and the 0.00 formats in show use a dot, whatever
        // the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        // There is no camera image until a camera command gives one.
        CameraDevice.Instance.frame = null;
        // Builders are registered before the load, so index 0 has one when it is loaded.
        Scenes.Register();
        Application.quitting += () => stopped = true;
        SceneManager.LoadScene(0);
        // One frame runs so the loaded scene has been through Engine.Frame before the first
        // command is read.
        Frame();
    }

    public void Command(string line)
    {
        // RemoveEmptyEntries makes runs of spaces count as one, so "click  Menu/Next" still has
        // Menu/Next as words[1]; text for type is rejoined with single spaces.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Commands without an argument get an empty arg rather than an index error.
        var arg = words.Length > 1 ? words[1] : "";
        // A missing word, a bad number or enum name, an unreadable file or a path with no object
        // throws inside the switch; the catch prints it and the session goes on.
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become whole frames by rounding: at 1/30 s, wait 1 runs 30 frames,
                    // wait 0.5 runs 15 and wait 0.01 rounds to 0 and runs none. A quit during a
                    // frame ends the loop early.
                    for (var n = (int)Math.Round(Number(arg) / frameTime); n > 0 && !stopped; n--) Frame();
                    break;
                case "click":
                    Use<Button>(arg, b => b.onClick.Invoke());
                    break;
                case "toggle":
                    Use<Toggle>(arg, t => t.isOn = !t.isOn);
                    break;
                case "type":
                    // The field's text is set first and the same string is passed to onEndEdit, so
                    // listeners see it as if it had been typed and confirmed.
                    Use<InputField>(arg, f => f.onEndEdit.Invoke(f.text = string.Join(" ", words.Skip(2))));
                    break;
                case "camera":
                    // "none" removes the image; any other argument is read as the path of a PPM
                    // file.
                    CameraDevice.Instance.frame = arg == "none" ? null : Ppm(arg);
                    break;
                case "target":
                    // Only a third word of "found" marks the target seen; any other word marks it
                    // unseen.
                    Find(arg).GetComponent<TrackableBehaviour>().seen = words[2] == "found";
                    break;
                case "swipe":
                    // Arguments are start x and y, end x and y, and seconds, as in "swipe 100 100
                    // 100 600 0.5".
                    Swipe(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])), Number(words[5]));
                    break;
                case "touch5":
                    // Five touches are added for a single frame, four Stationary and the last
                    // Ended.
                    for (var i = 0; i < 5; i++) Input.touches.Add(new Touch { phase = i == 4 ? TouchPhase.Ended : TouchPhase.Stationary });
                    Frame();
                    break;
                case "key":
                    // Enum.Parse takes a KeyCode member name and matches case.
                    Input.keysDown.Add(Enum.Parse<KeyCode>(arg));
                    Frame();
                    break;
                case "back":
                    Input.buttonsDown.Add("Cancel");
                    Frame();
                    break;
                case "pause":
                case "resume":
                    Engine.Pause(words[0] == "pause");
                    break;
                case "network":
                    Application.internetReachability = Enum.Parse<NetworkReachability>(arg);
                    break;
                case "show":
                    Console.WriteLine(Device());
                    // Roots are objects with no parent; they are walked from a copied list.
                    foreach (var root in Engine.objects.Where(g => g.transform.parent == null).ToList()) Show(root, "");
                    break;
                case "quit":
                    stopped = true;
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Can't do '" + line + "': " + e.Message);
        }
    }

    /// <summary>
    /// Runs one frame, once the scanner's decoding on the worker thread is done.
    /// </summary>
    private void Frame()
    {
        while (Loom.running > 0) Thread.Sleep(1);
        if (paced)
        {
            var now = clock.Elapsed.TotalMilliseconds;
            // Each frame is due one frame time after the last: at 1/30 s, if the last was due at
            // 100 ms and it is now 110 ms, the next is due at 133.33 ms and the sleep is 23 ms.
            nextFrame = Math.Max(nextFrame + frameTime * 1000, now);
            // When running late, Max resets the due time to now and the sleep is 0, so lost time
            // is not made up by shorter frames later.
            Thread.Sleep((int)(nextFrame - now));
        }
        Engine.Frame(frameTime);
    }

    /// <summary>
    /// The object at PATH (names from the root down, split by '/'), an active one first.
    /// </summary>
    public static GameObject Find(string path) => Engine.objects.Where(g => PathOf(g) == path).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();

    /// <summary>
    /// A root gives its name alone; field 4's content is Board/Field04/MilkCan.
    /// </summary>
    private static string PathOf(GameObject g) => g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;

    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Acts on the active, interactable T at PATH within a frame's input, unless the loading screen covers the screen and takes the touch.
    /// </summary>
    private void Use<T>(string path, Action<T> act) where T : Selectable
    {
        var app = AppManager.Instance;
        // app is tested with Unity's object truth test, so a scene with no AppManager skips this
        // check.
        if (app && app.loadingScreen && app.loadingScreen.gameObject.activeInHierarchy)
        {
            Console.WriteLine("The loading screen covers the screen");
            return;
        }
        // The ?. gives null when no object is at the path, and a missing object prints the same
        // message as a missing component.
        var target = Find(path)?.GetComponent<T>();
        if (target == null || !target.gameObject.activeInHierarchy || !target.interactable) Console.WriteLine("No active, interactable " + typeof(T).Name + " at " + path);
        else Engine.Run(() => act(target));
        // The frame runs whether or not the action ran, so a refused click still advances one
        // frame.
        Frame();
    }

    /// <summary>
    /// A touch drag across the screen, read as the mouse too, as on a phone; under half a frame's
    /// time it is a tap, pressed and released in one frame.
    /// </summary>
    private void Swipe(Vector2 from, Vector2 to, float seconds)
    {
        // At 1/30 s, 0.5 seconds gives 15, and the loop below runs 16 frames, from i = 0 to 15.
        var frames = (int)Math.Round(seconds / frameTime);
        for (var i = 0; i <= frames; i++)
        {
            // Position moves in equal steps: from (100, 100) to (100, 600) in 15 frames, i = 3 is
            // (100, 200). With 0 frames the one step stays at from.
            var at = frames == 0 ? from : new Vector2(from.x + (to.x - from.x) * i / frames, from.y + (to.y - from.y) * i / frames);
            Input.mousePosition = at;
            // With 0 frames the button goes down and up in the same frame; that frame's touch is
            // Began.
            if (i == 0) Input.mouseButtonDown = 0;
            if (i == frames) Input.mouseButtonUp = 0;
            Input.touches.Add(new Touch { position = at, phase = i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved });
            Frame();
        }
    }

    /// <summary>
    /// Reads a binary PPM (P6, 8 bits) into an RGB888 camera frame.
    /// </summary>
    private static Vuforia.Image Ppm(string file)
    {
        var data = File.ReadAllBytes(file);
        // Only the binary P6 form is read.
        if (data.Length < 2 || data[0] != 'P' || data[1] != '6') throw new IOException("not a binary PPM (P6)");
        var header = new List<int>();
        var i = 2;
        // Three numbers are read: width, height and the maximum value; the third is read only to
        // reach the pixels.
        while (header.Count < 3)
        {
            // A # comment runs to the end of its line; the newline is then skipped as a non-digit.
            if (data[i] == '#') while (data[i] != '\n') i++;
            if (!char.IsDigit((char)data[i]))
            {
                i++;
                continue;
            }
            var start = i;
            while (char.IsDigit((char)data[i])) i++;
            header.Add(int.Parse(Encoding.ASCII.GetString(data, start, i - start)));
        }
        // Pixels start one byte after the last header number, three bytes per pixel: "P6 4 2 255"
        // followed by one newline gives 24 bytes from there.
        return new Vuforia.Image { Pixels = data.AsSpan(i + 1, header[0] * header[1] * 3).ToArray(), BufferWidth = header[0], BufferHeight = header[1] };
    }

    /// <summary>
    /// One line of what the device shows: the screen's orientation, the quality level and the AR camera.
    /// </summary>
    private static string Device()
    {
        var turns = new[] { ("portrait", Screen.autorotateToPortrait), ("upside down", Screen.autorotateToPortraitUpsideDown), ("landscape left", Screen.autorotateToLandscapeLeft), ("landscape right", Screen.autorotateToLandscapeRight) };
        // Allowed turns are listed only while the screen is in AutoRotation.
        var allowed = Screen.orientation == ScreenOrientation.AutoRotation ? " (" + string.Join(", ", turns.Where(t => t.Item2).Select(t => t.Item1)) + ")" : "";
        var camera = CameraDevice.Instance;
        var mirrored = VuforiaRenderer.Instance.GetVideoBackgroundConfig().reflection == VuforiaRenderer.VideoBackgroundReflection.ON;
        return "Screen " + Screen.orientation + allowed + ", quality " + QualitySettings.GetQualityLevel() + ", camera " + (camera.direction == CameraDevice.CameraDirection.CAMERA_FRONT ? "front" : "back")
            + (camera.started ? " running" : " stopped") + (mirrored ? ", mirrored" : ", not mirrored") + ", flash " + (camera.flash ? "on" : "off") + ", focus " + camera.focusMode;
    }

    /// <summary>
    /// Prints an active object and what a person would see of it, then its active children.
    /// </summary>
    private static void Show(GameObject g, string indent)
    {
        // Inactive objects and everything under them are left out.
        if (!g.activeInHierarchy) return;
        var seen = new List<string>();
        foreach (var c in g.components)
        {
            switch (c)
            {
                // An empty Text falls through to the later cases; non-empty text shows only its
                // first line, cut to 60 characters plus "...".
                case Text t when t.text != "":
                    var text = t.text.Split('\n')[0];
                    seen.Add("\"" + (text.Length > 60 ? text.Substring(0, 60) + "..." : text) + "\"");
                    break;
                case Button b:
                    seen.Add(b.interactable ? "button" : "button (disabled)");
                    break;
                case Toggle t:
                    seen.Add(t.isOn ? "toggle on" : "toggle off");
                    break;
                case InputField f:
                    seen.Add("input \"" + f.text + "\"");
                    break;
                // Written in full because Vuforia.Image is also in scope.
                case UnityEngine.UI.Image image:
                    if (image.sprite) seen.Add("sprite " + image.sprite.name);
                    if (image.color.a != 1) seen.Add("alpha " + image.color.a.ToString("0.00"));
                    if (image.fillAmount != 1) seen.Add("fill " + image.fillAmount.ToString("0.00"));
                    break;
                case AudioSource a when a.isPlaying:
                    seen.Add("sound " + (a.clip ? a.clip.name : "") + " volume " + a.volume.ToString("0.00") + " pitch " + a.pitch.ToString("0.00"));
                    break;
                case Animator a:
                    seen.Add("animator" + (a.enabled ? "" : " off") + (a.speed == 1 ? "" : " speed " + a.speed) + string.Concat(a.parameters.Select(p => " " + p.Key + "=" + p.Value)));
                    break;
                case ParticleSystem p:
                    seen.Add("particles " + p.particleCount + (p.isPlaying ? " playing" : ""));
                    break;
                // A Renderer is listed only when it is disabled.
                case Renderer r when !r.enabled:
                    seen.Add("hidden");
                    break;
                case VideoPlayer v when v.isPlaying:
                    seen.Add("video " + v.url);
                    break;
            }
        }
        // Only the x scale is checked and printed.
        if (g.transform.localScale.x != 1) seen.Add("scale " + g.transform.localScale.x);
        Console.WriteLine(indent + g.name + (seen.Count > 0 ? ": " + string.Join(", ", seen) : ""));
        // Children are walked from a copy, each two spaces deeper.
        foreach (var child in g.transform.children.ToList()) Show(child.gameObject, indent + "  ");
    }
}
