/*
 * Turns a mouse or touch swipe into a physics throw of a die, waits for the die to settle, and
 * reports the face that points up through OnThrow. Show enables the die and its UI. Update reads
 * the swipe and keeps a top-down camera over the die. The ThrowDice coroutine applies the force
 * and reads the result. Hide resets the die and must run before another throw is accepted, because
 * isDiceThrowed stays set until then. The static Instance points to the last Dice that ran Awake.
 */
using UnityEngine;

public class Dice : MonoBehaviour
{
    public delegate void ThrowHandler(int i);

    public event ThrowHandler OnThrow;

    public Rigidbody dicePhysic;
    public GameObject diceUI;
    public Transform diceCamera;
    public float throwForce;

    public bool isDiceEnabled { get; private set; }

    /// <summary>
    /// Captured in Start so that the follow camera tracks the die on x and z only, at a fixed
    /// height.
    /// </summary>
    private float cameraHeight;

    private Vector2 onTouchPos;
    private float onTouchTime;
    /// <summary>
    /// Set when a throw starts. It blocks further swipes until Hide clears it.
    /// </summary>
    private bool isDiceThrowed;

    private static Dice instance;

    public static Dice Instance
    {
        get
        {
            return instance;
        }
    }

    public void Awake()
    {
        // The last Dice to wake replaces any earlier instance.
        instance = this;
    }

    public void Start()
    {
        cameraHeight = diceCamera.position.y;

        // The die starts hidden and kinematic at its local origin, so nothing shows until Show is
        // called.
        Hide();
    }

    public void Update()
    {
        if (!isDiceEnabled) { return; }

        diceCamera.position = new Vector3(dicePhysic.transform.position.x, cameraHeight, dicePhysic.transform.position.z);

        if (isDiceThrowed) { return; }

        if (Input.GetMouseButtonDown(0))
        {
            onTouchPos = Input.mousePosition;
            onTouchTime = Time.time;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Swipe distance is scaled to fractions of the screen size so it does not depend on
            // resolution, then divided by swipe time. For example, a swipe across 40% of the width
            // in 0.2 s gives x = 2.
            Vector2 throwVector = new Vector2((Input.mousePosition.x - onTouchPos.x) / Screen.width, (Input.mousePosition.y - onTouchPos.y) / Screen.height);
            // The Time.deltaTime floor avoids dividing by zero when the press and the release fall
            // in the same frame.
            throwVector /= Mathf.Max(Time.time - onTouchTime, Time.deltaTime);

            // Swipes slower than 0.5 screen fractions per second are ignored, and the player can
            // swipe again.
            if (throwVector.magnitude < 0.5f) { return; }

            StartCoroutine(ThrowDice(throwVector));
        }
    }

    public void Show()
    {
        Utils.EnableChildrens(gameObject);

        isDiceEnabled = true;

        diceUI.SetActive(true);

        GameManager.Instance.HideLabels();
    }

    public void Hide()
    {
        // Stopping coroutines cancels any throw in progress, so OnThrow is not raised for it.
        StopAllCoroutines();

        dicePhysic.transform.localPosition = Vector3.zero;
        dicePhysic.isKinematic = true;

        Utils.DisableChildrens(gameObject);

        isDiceThrowed = false;
        isDiceEnabled = false;
    }

    private System.Collections.IEnumerator ThrowDice(Vector2 vector)
    {
        dicePhysic.isKinematic = false;
        // The force acts one unit above the die's centre so the die also tumbles. The swipe's y
        // becomes world z.
        dicePhysic.AddForceAtPosition(new Vector3(vector.x, 0, vector.y) * throwForce, dicePhysic.transform.position + Vector3.up);

        isDiceThrowed = true;

        diceUI.SetActive(false);

        // The settle check below runs only after this two-second wait.
        yield return new WaitForSeconds(2);

        while (dicePhysic.angularVelocity.magnitude > 0.01f) { yield return null;}

        // Picks the local axis, positive or negative, that lies closest to world up and maps it to
        // a face value. The comparison is strict, so on a tie the earlier check wins. For example,
        // if -transform.up points up, the result is 4.
        float minAngle = Mathf.Infinity;
        int result = 0;

        if (Vector3.Angle(Vector3.up, dicePhysic.transform.right) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, dicePhysic.transform.right);
            result = 6;
        }

        if (Vector3.Angle(Vector3.up, -dicePhysic.transform.right) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, -dicePhysic.transform.right);
            result = 2;
        }

        if (Vector3.Angle(Vector3.up, dicePhysic.transform.up) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, dicePhysic.transform.up);
            result = 5;
        }

        if (Vector3.Angle(Vector3.up, -dicePhysic.transform.up) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, -dicePhysic.transform.up);
            result = 4;
        }

        if (Vector3.Angle(Vector3.up, dicePhysic.transform.forward) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, dicePhysic.transform.forward);
            result = 3;
        }

        if (Vector3.Angle(Vector3.up, -dicePhysic.transform.forward) < minAngle)
        {
            minAngle = Vector3.Angle(Vector3.up, -dicePhysic.transform.forward);
            result = 1;
        }

        if (OnThrow != null)
        {
            OnThrow(result);
        }
    }
}
