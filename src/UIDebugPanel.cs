using System;
using UnityEngine.UI;

public class UIDebugPanel : UnityEngine.MonoBehaviour {
    static string myLog;
    string output;
    private bool closed;



    public Text textUI;

    public UnityEngine.GameObject panel;

    void Start() {
        // Outside debug builds the object is deactivated, but Start still goes on to subscribe the
        // log handler.
        if (!UnityEngine.Debug.isDebugBuild) {
            gameObject.SetActive(false);
        }

        UnityEngine.Application.logMessageReceived += HandleLog;
    }

    /// <summary>
    /// Unsubscribing here stops the static log event from calling a destroyed panel.
    /// </summary>
    void OnDestroy() {
        UnityEngine.Application.logMessageReceived -= HandleLog;
    }

    public void Hide() {
        panel.SetActive(false);
    }

    /// <summary>
    /// Unlike Hide, which lasts only until the next log message, setting closed keeps later
    /// messages from reopening the panel.
    /// </summary>
    public void Close() {
        closed = true;
        panel.SetActive(false);
    }

    void HandleLog(string logString, string stackTrace, UnityEngine.LogType type) {
        if (!closed) {
            panel.SetActive(true);
        }
        
        string newString = string.Empty;

        newString = DateTime.Now.ToShortTimeString() +": [" + type.ToString() + "] "+ logString ; 
        if (type == UnityEngine.LogType.Error || type == UnityEngine.LogType.Exception) {
            if (!string.IsNullOrEmpty(stackTrace))
                newString += "\n >>> " + stackTrace;
        }
        
        // Each new entry goes on top, and only the first 3800 characters of older text are kept,
        // so 5000 characters shrink to 3800 plus the new line.
        textUI.text = newString + "\n" + textUI.text.Substring(0, Math.Min(textUI.text.Length, 3800));

    }
}
