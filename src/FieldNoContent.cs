/*
 * Ends the field with 0 as soon as it is enabled, if a GameManager exists.
 */
using UnityEngine;

public class FieldNoContent : MonoBehaviour
{
    public void OnEnable()
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.FieldEnded(0);
        }
    }
}
