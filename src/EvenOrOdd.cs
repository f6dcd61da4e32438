/*
 * Routes an integer to OnEven unchanged, or to OnOdd negated. So 4 fires OnEven(4) and 3 fires
 * OnOdd(-3).
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class EvenOrOdd : MonoBehaviour
{
    [Serializable]
    public class FieldEvent : UnityEvent<int> { }

    public FieldEvent OnEven;
    public FieldEvent OnOdd;

    public void Check(int i)
    {
        if (i % 2 == 0)
        {
            OnEven.Invoke(i);
        }
        if (i % 2 == 1)
        {
            OnOdd.Invoke(-1 * i);
        }
    }
}
