/*
 * Drives the app through the Play harness, which redirects console output, sets Hungarian config,
 * seeds the random state and builds a Host before each test. Each test sends text commands through
 * Do and then checks scene objects, printed output or manager state. The wait commands place each
 * assertion at a chosen moment of a fade or a delayed load, so changing a timing in the app can
 * shift these checks. Some tests build a new Host to rerun startup under changed Screen,
 * SystemInfo or QualitySettings values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void NavigatesScenesWithHistoryBackKeyFadeAndDelayedLoad()
    {
        Do("click Menu/Play", "wait 0.5");
        // Printed returns and clears what was written since the harness started, so this only sees
        // output from the first click and wait.
        Assert.Contains("The loading screen covers the screen", Printed());
        // An alpha below 1 at 0.5 seconds means the loading screen is still fading in.
        Assert.True(Get<Image>("AppManager/LoadingScreen").color.a < 1);
        Do("wait 0.7", "click Menu/Play", "wait 1.5");
        Assert.True(Active("GameManager"));
        Assert.True(Active("AppManager/LoadingScreen"));
        // The loading screen stays up 1.2 seconds after the game scene is active, then hides.
        Do("wait 1.2");
        Assert.False(Active("AppManager/LoadingScreen"));
        Assert.Equal(1, AppManager.Instance.GetCurrentSceneIndex());
        // Back goes through the scene history to index 0.
        Do("back", "wait 2.5");
        Assert.True(Active("Menu"));
        Assert.Equal(0, AppManager.Instance.GetCurrentSceneIndex());
        Do("click Menu/PlayDelayed", "wait 0.9");
        Assert.False(Active("AppManager/LoadingBar"));
        // The delayed load shows the bar between 0.9 and 1.03 seconds after the click, and the
        // menu animator is disabled while it loads.
        Do("wait 0.13");
        Assert.True(Active("AppManager/LoadingBar"));
        Assert.False(Get<Animator>("Menu").enabled);
        Do("wait 0.2");
        Assert.True(Active("GameManager"));
    }

    [Fact]
    public void KeepsOneHistoryEntryPerSceneAndStopsBackAtTheRoot()
    {
        Do("wait 1.2");
        // With only the menu in the history, LoadLastScene keeps the menu.
        AppManager.Instance.LoadLastScene();
        Do("wait 1.5");
        Assert.True(Active("Menu"));
        Do("click Menu/Play", "wait 2.5");
        // Loading scene 1 again while in it must not add a second entry, so one back reaches the
        // menu.
        AppManager.Instance.LoadScene(1);
        Do("wait 2.5", "back", "wait 2.5");
        Assert.True(Active("Menu"));
    }

    [Fact]
    public void QuitsAndOpensTheWebAddress()
    {
        Do("wait 1.2", "click Menu/Web");
        // The URL is printed instead of being opened.
        Assert.Contains("OpenURL: https://example.com/", Printed());
        Do("click Menu/Quit", "wait 1.2");
        Assert.True(host.stopped);
        // A quit stops the host, so a new one is built to test back at the root.
        host = new Host(1f / 30, false);
        Do("wait 1.2", "back", "wait 1.2");
        Assert.True(host.stopped);
        Assert.Contains("Application.Quit", Printed());
    }

    [Fact]
    public void ChecksReachabilityAgainstTheThresholdOnEveryScene()
    {
        Do("network NotReachable", "wait 1.2", "click Menu/Play", "wait 2.5");
        Assert.False(AppManager.Instance.networkIsReachable);
        // After the switch to carrier data, the flag reads true within the 60-second wait.
        Do("network ReachableViaCarrierDataNetwork", "wait 60");
        Assert.True(AppManager.Instance.networkIsReachable);
    }

    [Fact]
    public void AppliesTheOrientationAndClickSounds()
    {
        Screen.orientation = ScreenOrientation.Portrait;
        Screen.autorotateToLandscapeLeft = true;
        // The new host's startup must override the orientation values set just before it.
        host = new Host(1f / 30, false);
        Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
        Assert.False(Screen.autorotateToLandscapeLeft);
        Do("wait 1.2", "click Menu/Next");
        Assert.True(Get<AudioSource>("AppManager").isPlaying);
        ToBoard();
        Do("click UI/Flash");
        Assert.True(Get<AudioSource>("AppManager").isPlaying);
        Scan("field00");
        Do("click Board/Field00/Start/Go");
        // Field sounds play on GameManager's AudioSource, and menu and UI clicks play on
        // AppManager's.
        Assert.True(Get<AudioSource>("GameManager").isPlaying);
    }

    [Fact]
    public void SwitchesLanguage()
    {
        // The title is Hungarian before any click because the harness sets hu as the default.
        Assert.Equal("Társasjáték", Get<Text>("Menu/Title").text);
        Do("wait 1.2", "click Menu/English");
        Assert.Equal("Board game", Get<Text>("Menu/Title").text);
        Assert.Equal("flag_en", Get<Image>("Menu/Flag").sprite.name);
        Do("click Menu/Play", "wait 2.5");
        // The chosen language carries into the game scene's labels.
        Assert.Equal("Go to field START!", Label());
    }

    [Fact]
    public void ConditionButtonsFollowTheNameAndTheToggles()
    {
        Do("wait 1.2");
        Assert.False(Get<Button>("Menu/NameOK").interactable);
        Do("type Menu/Name Anna");
        Assert.True(Get<Button>("Menu/NameOK").interactable);
        // Typing without text clears the field.
        Do("type Menu/Name");
        Assert.False(Get<Button>("Menu/NameOK").interactable);
        Do("toggle Menu/Rules");
        Assert.False(Get<Button>("Menu/Accept").interactable);
        Do("toggle Menu/Privacy");
        Assert.True(Get<Button>("Menu/Accept").interactable);
        // Accept needs both toggles on, and a second Rules toggle turns Rules off again.
        Do("toggle Menu/Rules");
        Assert.False(Get<Button>("Menu/Accept").interactable);
    }

    [Fact]
    public void MovesBetweenMenuScreensUnlessAPopupIsOpen()
    {
        var menu = Get<Animator>("Menu");
        Do("wait 1.2", "click Menu/Next", "click Menu/Next");
        Assert.Equal(2, menu.GetInteger("ScreenIndex"));
        Assert.Equal(true, menu.parameters["HeaderOn"]);
        // While the popup is open, Next leaves ScreenIndex at 2.
        Do("click Menu/Popup", "click Menu/Next");
        Assert.Equal(1, menu.GetInteger("PopupIndex"));
        Assert.Equal(2, menu.GetInteger("ScreenIndex"));
        Do("click Menu/HidePopup", "click Menu/Previous", "click Menu/Previous");
        Assert.Equal(1, menu.GetInteger("ScreenIndex"));
        Assert.Equal(false, menu.parameters["HeaderOn"]);
    }

    [Fact]
    public void LowersTheQualityOnLowMemoryOnly()
    {
        // The memory size is static and shared, so it is restored after the loop.
        var machine = SystemInfo.systemMemorySize;
        var levels = new[] { 4096, 256 }.Select(memory =>
        {
            SystemInfo.systemMemorySize = memory;
            // Level 1 is set before each startup, so 4096 keeps 1 and 256 drops it to 0.
            QualitySettings.SetQualityLevel(1);
            host = new Host(1f / 30, false);
            return QualitySettings.GetQualityLevel();
        }).ToArray();
        SystemInfo.systemMemorySize = machine;
        Assert.Equal(new[] { 1, 0 }, levels);
    }

    [Fact]
    public void DebugPanelShowsLogsUntilClosed()
    {
        Do("wait 1.2");
        Debug.LogError("broken");
        Assert.True(Active("Debug/Panel"));
        Assert.Contains("[Error] broken", Get<Text>("Debug/Panel/Log").text);
        // Hide only hides the panel, so the next log shows it again.
        Do("click Debug/Panel/Hide");
        Debug.Log("again");
        Assert.True(Active("Debug/Panel"));
        // A log line is the short time, a colon, the log type in brackets and the message.
        Assert.StartsWith(System.DateTime.Now.ToShortTimeString() + ": [Log] again\n", Get<Text>("Debug/Panel/Log").text);
        Do("click Debug/Panel/Close");
        // After Close, later logs no longer open the panel.
        Debug.Log("closed");
        Assert.False(Active("Debug/Panel"));
    }
}
