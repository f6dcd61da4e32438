/*
 * Shows a hidden panel when the fifth of exactly five touches ends; the number typed there goes to
 * GameManager.IncreaseField.
 */
using UnityEngine;

public class Cheat : MonoBehaviour
{
    public GameObject panelCheat;
    private int increaseNum;

    public void Update()
    {
        if (Input.touchCount == 5)
        {
            if (Input.GetTouch(4).phase == TouchPhase.Ended)
            {
                panelCheat.SetActive(true);
            }
        }
    }

    public void SetIncreaseNumber(string str)
    {
        // int.Parse throws on empty or non-numeric input.
        increaseNum = int.Parse(str);
    }

    public void SendCheat()
    {
        GameManager.Instance.IncreaseField(increaseNum);
        panelCheat.SetActive(false);
    }
}
