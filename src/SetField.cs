/*
 * Jumps the game to a given field number through GameManager.JumpField.
 */
using UnityEngine;

public class SetField : MonoBehaviour
{
    public void Set(int fieldNumber)
    {
        GameManager.Instance.JumpField(fieldNumber);
    }
}
