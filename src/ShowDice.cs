/*
 * Forwards Show to the shared Dice.Instance so events can trigger it.
 */
using UnityEngine;

public class ShowDice : MonoBehaviour
{

    public void Show()
    {
        Dice.Instance.Show();
    }
}
