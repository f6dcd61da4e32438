/*
 * Multiplies a die value by a stored multiplier and forwards the product through a serialized
 * UnityEvent. For example, multiplier 2 and die 5 forward 10.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class DiceMultiplier : MonoBehaviour
{
    [Serializable]
    public class FieldEvent : UnityEvent<int> { }

    public FieldEvent after;

    private int multiplier;

    public void SetMultiplier(int i)
    {
        multiplier = i;
    }

    public void SetDice(int i)
    {
        // Only listeners set in the Inspector count here. The multiplier is 0 until SetMultiplier
        // runs.
        if (after.GetPersistentEventCount() > 0)
        {
            after.Invoke(multiplier * i);
        }
    }
}
