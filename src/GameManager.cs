/*
 * Drives the board game: it keeps the current field number, decides which field the camera must
 * look for next, and switches the QR scanner and the Vuforia object tracker to match. SetField
 * enters FIELD_SEARCH, where only a QR of the current field counts; once it is seen the field is
 * activated and scanning stops. EnableVuforiaTracking moves to CONTENT_SEARCH, where trigger
 * fields need only their QR but image-target fields need their QR and their image target at once.
 * Dice throws and the IncreaseField and JumpField calls change the field number and refresh the
 * camera labels; FieldEnded deactivates the field and hands the result to its end event.
 */
using UnityEngine;
using UnityEngine.Analytics;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Vuforia;

/// <summary>
/// Main game manager.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Instance (singleton)
    /// </summary>
    private static GameManager instance;
    /// <summary>
    /// Set in Awake; FieldQuiz checks it for null before use.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Label objects for scanner states (QR/Vuforia etc.)
    /// </summary>
    public GameObject labelFwdField;
    /// <summary>
    /// The forward and backward labels tell the player how far to move; the QR and AR labels are
    /// hidden on every move, and ShowARLabels brings the AR label back.
    /// </summary>
    public GameObject labelBwdField, labelQRScan, labelARScan;

    /// <summary>
    /// Actual field index
    /// </summary>
    private int actualFieldNumber = 0;
    /// <summary>
    /// Actual states
    /// </summary>
    private ScannerState actualScannerState;
    private FieldState actualFieldState;

    /// <summary>
    /// Last fields by events
    /// </summary>
    private Field lastFieldByQR;
    /// <summary>
    /// Null after its target is lost, so an image-target field counts only while its target is in
    /// view.
    /// </summary>
    private Field lastFieldByVuforia;

    /// <summary>
    /// Actual field
    /// </summary>
    private Field actualField;

    /// <summary>
    /// True if the actual field already ended, but qr still founded
    /// </summary>
    private bool fieldEnded = false;


    private List<DataSet> datasets;

    private void Awake()
    {
        instance = this;
    }


    #region Unity events

    private void OnDestroy()
    {
        // Unsubscribes so the dice no longer calls into a destroyed manager.
        Dice.Instance.OnThrow -= OnDiceThrowed;
    }

    private void Start()
    {
        foreach (Field field in FieldManager.Instance.GetFieldList())
        {
            if (field.imageTarget != null)
            {
                // Each field with an image target forwards found and lost events from its
                // CustomTrackableEventHandler; fields without one are matched by QR only.
                field.imageTarget.gameObject.GetComponent<CustomTrackableEventHandler>().OnTrackingFound += OnVuforiaFound;
                field.imageTarget.gameObject.GetComponent<CustomTrackableEventHandler>().OnTrackingLost += OnVuforiaLost;
            }
        }

        FindObjectOfType<VuforiaScanner>().scanned += OnQRFound;
        Dice.Instance.OnThrow += OnDiceThrowed;

        //Init
        actualField = FieldManager.Instance.GetFieldByNumber(actualFieldNumber);
        // SetField clamps the number, picks the field and enters FIELD_SEARCH with QR scanning on.
        SetField();
        //Init labels
        labelFwdField.SetActive(true);
        // The first prompt replaces the $ placeholder with START instead of a count.
        labelFwdField.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetLabel("cameraJump").Replace("$", "START");
    }
    #endregion

    #region Events
    /// <summary>
    /// Called when vuforia catch a face of a image target
    /// </summary>
    /// <param name="go">Image target</param>
    private void OnVuforiaFound(GameObject go)
    {
        lastFieldByVuforia = FieldManager.Instance.GetFieldByImageTarget(go.GetComponent<ImageTargetBehaviour>());

        // When a target from a field other than the current one is found, the tracker is restarted
        // with continuous autofocus; a null actualField skips this.
        if (actualField != null && actualField.number != lastFieldByVuforia.number)
        {
            TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
            CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
            TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
        }

        try
        {
            if (Debug.isDebugBuild) Debug.Log("Vuforia found: " + go.name);
        }
        catch (Exception e) { }

        CheckFieldFounded();
    }

    /// <summary>
    /// Called when vuforia lost the face of image targets
    /// </summary>
    /// <param name="go"></param>
    private void OnVuforiaLost(GameObject go)
    {
        if (lastFieldByVuforia != null)
        {
            // Hiding the previously found field also shows the AR label again while content search
            // is under way.
            DisableFieldRender(lastFieldByVuforia);
        }

        lastFieldByVuforia = null;
        if (Debug.isDebugBuild) Debug.Log("Vuforia lost: " + go.name);
        CheckFieldFounded();
    }

    /// <summary>
    /// Called wan a QR has found
    /// </summary>
    /// <param name="qr"></param>
    private void OnQRFound(string qr)
    {
        // Stored even when it does not match the current field, so a later image-target event
        // compares against the last QR seen.
        lastFieldByQR = FieldManager.Instance.GetFieldByQR(qr);

        if (Debug.isDebugBuild) Debug.Log("QR found: " + FieldManager.Instance.GetNamedField(qr));
        CheckFieldFounded();
    }

    /// <summary>
    /// Called to check field founded
    /// </summary>
    private void CheckFieldFounded()
    {
        try
        {
            // Only the latest QR and image-target fields are compared; if a needed one is still
            // null, the exception is caught below and nothing changes.
            if (actualFieldState == FieldState.FIELD_SEARCH)
            {
                //Check QR is founded
                if (actualField.number == lastFieldByQR.number)
                {
                    if (Debug.isDebugBuild) Debug.Log("Trigger field found: " + actualField.number);

                    actualField.Activate();
                    HideLabels();
                    // The state stays FIELD_SEARCH; only the tracker and the QR scanner are turned
                    // off.
                    SetScannerState(ScannerState.STOPPED);
                }
            }
            else if (actualFieldState == FieldState.CONTENT_SEARCH)
            {
                if (actualField.fieldType == FieldType.TRIGGER && actualField.number == lastFieldByQR.number)
                {
                    if (Debug.isDebugBuild) Debug.Log("Trigger field found: " + actualField.number);

                    actualField.Activate();
                    HideLabels();
                }
                else if (actualField.fieldType == FieldType.VUFORIA && (actualField.number == lastFieldByQR.number && actualField.number == lastFieldByVuforia.number))
                {
                    EnableFieldRender(lastFieldByVuforia);

                    if (Debug.isDebugBuild) Debug.Log("Real field found: " + actualField.number);

                    if (!Dice.Instance.isDiceEnabled)
                    {
                        actualField.Activate();
                        HideLabels();
                    }
                }
            }
        }
        catch (Exception e)
        {
            if (Debug.isDebugBuild) Debug.Log("Actual field not setted??!!");
        }
    }

    /// <summary>
    /// Disable renderers in selected field
    /// </summary>
    /// <param name="field"></param>
    private void DisableFieldRender(Field field)
    {
        Renderer[] renders = field.gameObject.GetComponentsInChildren<Renderer>(true);
        Collider[] colliders = field.gameObject.GetComponentsInChildren<Collider>(true);

        foreach (var render in renders)
        {
            render.enabled = false;
        }

        foreach (var collider in colliders)
        {
            collider.enabled = false;
        }

        ShowARLabels();
    }

    /// <summary>
    /// Enable renderers in selected fields
    /// </summary>
    /// <param name="field"></param>
    private void EnableFieldRender(Field field)
    {
        Renderer[] renders = field.gameObject.GetComponentsInChildren<Renderer>(true);
        Collider[] colliders = field.gameObject.GetComponentsInChildren<Collider>(true);

        foreach (var render in renders)
        {
            render.enabled = true;
        }

        foreach (var collider in colliders)
        {
            collider.enabled = true;
        }

        HideLabels();
    }


    /// <summary>
    /// Called when a dice has thrown
    /// </summary>
    /// <param name="number"></param>
    private void OnDiceThrowed(int number)
    {
        Dice.Instance.Hide();

        // Fields with persistent afterDice listeners handle the roll themselves; otherwise the
        // roll is added to the field position.
        if (actualField.afterDice.GetPersistentEventCount() > 0)
        {
            actualField.afterDice.Invoke(number);
        }
        else
        {
            int last = actualFieldNumber;
            actualFieldNumber += number;

            if (Debug.isDebugBuild) Debug.Log("Dice: " + number);

            SetField();

            // The label shows the clamped distance, not the roll: with 20 fields at 18, a roll of
            // 5 gives 23, clamped to 19, so the label says 1 forward.
            SetStepLabel(actualFieldNumber - last);
        }
    }
    #endregion

    /// <summary>
    /// Set actual field
    /// </summary>
    private void SetField()
    {
        Debug.Log("Max field number: " + FieldManager.Instance.GetFieldList().Count);

        if (Debug.isDebugBuild) Debug.Log("SetField");

        //Last field
        if (actualFieldNumber >= FieldManager.Instance.GetFieldList().Count - 1)
        {
            if (Debug.isDebugBuild) Debug.Log("Last field!");

            actualFieldNumber = FieldManager.Instance.GetFieldList().Count - 1;
        }

        //Before the start field
        if (actualFieldNumber < 0)
        {
            actualFieldNumber = 0;
        }

        // With 20 fields, a clamped field number of 19 gives round 1 and field 19.
        int round = actualFieldNumber / FieldManager.Instance.GetFieldList().Count + 1;
        int field = actualFieldNumber % FieldManager.Instance.GetFieldList().Count;

        actualField = FieldManager.Instance.GetFieldByNumber(field);

        //Negative QR?
        FindObjectOfType<VuforiaScanner>().scanNegativeQR = actualField.isQRNegative;

        //Set state
        SetFieldState(FieldState.FIELD_SEARCH);

        if (Debug.isDebugBuild)
            Debug.Log("Round: " + round + ", Next field: " + FieldManager.Instance.GetNamedField(actualField.qr));

        // Each field change is reported as a GAME_FIELD analytics event with the round and field
        // index.
        Analytics.CustomEvent("GAME_FIELD", new Dictionary<string, object> {
            {"ROUND",round},
             {"FIELD",field}
        });
    }

    /// <summary>
    /// Called to tell the manager that the field is ENDED!
    /// </summary>
    public void FieldEnded(int i)
    {
        actualField.Deactivate();
        // Marks the field as done so ShowARLabels stops showing the AR prompt until the next
        // CONTENT_SEARCH clears it.
        fieldEnded = true;

        // The result, such as FieldQuiz's 1 or -1, reaches the end event only when that event has
        // persistent listeners; otherwise it is dropped.
        if (actualField.endEvent.GetPersistentEventCount() > 0)
        {
            actualField.endEvent.Invoke(i);
        }
    }

    /// <summary>
    /// Go fwd xs field for camera event.
    /// </summary>
    /// <param name="i"></param>
    public void IncreaseField(int i)
    {
        int last = actualFieldNumber;
        actualFieldNumber += i;
        SetField();
        // As with a dice move, the label shows the distance after clamping.
        SetStepLabel(actualFieldNumber - last);
    }

    /// <summary>
    /// Jump to the selected field number
    /// </summary>
    /// <param name="i"></param>
    public void JumpField(int i)
    {
        // Compared with the position before it changes; at field 7, jumping to 3 picks the
        // backward label, and jumping to 7 or later picks the forward one.
        bool fwd = i >= (actualFieldNumber % FieldManager.Instance.GetFieldList().Count);

        actualFieldNumber = i;

        SetField();
        SetJumpLabel(actualFieldNumber, fwd);
    }

    public void EnableVuforiaTracking()
    {
        SetFieldState(FieldState.CONTENT_SEARCH);

        ShowARLabels();
    }
    

    /// <summary>
    /// Set field state
    /// </summary>
    /// <param name="state"></param>
    public void SetFieldState(FieldState state)
    {

        actualFieldState = state;

        if (Debug.isDebugBuild) Debug.Log("Set field state: " + state);

        switch (state)
        {
            case FieldState.CONTENT_SEARCH:
                fieldEnded = false;
                // Entering content search clears fieldEnded so the AR label can show again.
                SetScannerState(ScannerState.QR_IMAGETARGET);
                break;
            case FieldState.FIELD_SEARCH:
                SetScannerState(ScannerState.QR);
                break;
        }
    }

    /// <summary>
    /// Set scanner state
    /// </summary>
    /// <param name="state"></param>
    public void SetScannerState(ScannerState state)
    {
        actualScannerState = state;

        if (Debug.isDebugBuild) Debug.Log("Set scanner state: " + state);

        // Each image-target mode stops the tracker, sets continuous autofocus, then starts it
        // again; every mode also sets whether the QR scanner runs.
        switch (state)
        {
            case ScannerState.STOPPED:
                TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                FindObjectOfType<VuforiaScanner>().scannerEnabled = false;
                break;
            case ScannerState.QR:
                TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                FindObjectOfType<VuforiaScanner>().scannerEnabled = true;
                break;
            case ScannerState.IMAGETARGET:
                TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
                FindObjectOfType<VuforiaScanner>().scannerEnabled = false;
                break;
            case ScannerState.QR_IMAGETARGET:
                TrackerManager.Instance.GetTracker<ObjectTracker>().Stop();
                CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
                TrackerManager.Instance.GetTracker<ObjectTracker>().Start();
                FindObjectOfType<VuforiaScanner>().scannerEnabled = true;
                break;
        }
    }

    /// <summary>
    /// Set step label on camera.
    /// </summary>
    /// <param name="i"></param>
    private void SetStepLabel(int i)
    {
        //Hide all
        labelQRScan.SetActive(false);
        labelARScan.SetActive(false);
        labelFwdField.SetActive(i > 0);
        labelBwdField.SetActive(i < 0);

        //Set text
        if (i > 0) labelFwdField.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetLabel("cameraForward").Replace("$", i.ToString("#"));
        // Backward steps are negated so the label shows a positive count.
        if (i < 0) labelBwdField.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetLabel("cameraBackward").Replace("$", (-i).ToString("#"));
    }

    /// <summary>
    /// Label if jump. Have to diff HUNGARIAN!!
    /// </summary>
    /// <param name="i"></param>
    private void SetJumpLabel(int i, bool fwd)
    {
        //Hide all
        labelQRScan.SetActive(false);
        labelARScan.SetActive(false);
        labelFwdField.SetActive(fwd);
        labelBwdField.SetActive(!fwd);

        // Both labels use the cameraJump text; in Hungarian the number goes through
        // Utils.GetPostfixedNumber, otherwise through the "#" format, which writes nothing for
        // field 0.
        if (fwd) labelFwdField.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetLabel("cameraJump").Replace("$", Config.DEFAULT_LANGUAGE == "hu" ? Utils.GetPostfixedNumber(i) : i.ToString("#"));
        if (!fwd) labelBwdField.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.Instance.GetLabel("cameraJump").Replace("$", Config.DEFAULT_LANGUAGE == "hu" ? Utils.GetPostfixedNumber(i) : i.ToString("#"));
    }

    /// <summary>
    /// Show AR label
    /// </summary>
    public void ShowARLabels()
    {
        // DisableFieldRender calls this on every lost target, so this check keeps the prompt
        // hidden during field search or after the field ended.
        if (actualFieldState == FieldState.CONTENT_SEARCH && !fieldEnded)
            labelARScan.SetActive(true);
    }

    /// <summary>
    /// Hide all labels
    /// </summary>
    public void HideLabels()
    {
        //Hide
        labelQRScan.SetActive(false);
        labelARScan.SetActive(false);
        labelFwdField.SetActive(false);
        labelBwdField.SetActive(false);
    }

    /// <summary>
    /// Return the round current number
    /// </summary>
    /// <returns></returns>
    public int GetRoundNumber()
    {
        // Integer division plus one: with 20 fields, field number 19 gives round 1.
        return actualFieldNumber / FieldManager.Instance.GetFieldList().Count + 1;
    }
}
