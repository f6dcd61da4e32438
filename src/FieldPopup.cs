/*
 * Lets UI buttons end the field with a configured value, or turn on marker tracking, through
 * GameManager.
 */
using UnityEngine;

public class FieldPopup : MonoBehaviour
{
    public int fieldEndValue;

    public void OnFieldEnd()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.FieldEnded(fieldEndValue);
        }
    }

    public void StartMarkerScan()
    {
        GameManager.Instance.EnableVuforiaTracking();
    }
}
