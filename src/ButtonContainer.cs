/*
 * Stores a single Inspector-set integer and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonContainer : MonoBehaviour
{
    public int intValue;
}
