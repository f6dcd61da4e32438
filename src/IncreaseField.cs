/*
 * Moves the game by the given number of fields through GameManager.IncreaseField.
 */
using UnityEngine;

public class IncreaseField : MonoBehaviour
{

    public void Increase(int i)
    {
        GameManager.Instance.IncreaseField(i);
    }
}
