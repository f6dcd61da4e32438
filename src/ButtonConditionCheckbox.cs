/*
 * Keeps the button on this object interactable only while every listed toggle is on, rechecking on
 * each toggle change and once at start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonConditionCheckbox : MonoBehaviour
{
    public Toggle[] chechboxes;

    private Button thisButton;

    public void Start()
    {
        thisButton = GetComponent<Button>();
        if (!thisButton)
            return;

        for (int i = 0; i < chechboxes.Length; i++)
        {
            chechboxes[i].onValueChanged.AddListener(CheckConditions);
        }
        CheckConditions(false);
    }

    public void CheckConditions(bool isOn)
    {
        // Starts disabled and returns at the first unchecked toggle; an empty array leaves the
        // button enabled.
        thisButton.interactable = false;

        for (int i = 0; i < chechboxes.Length; i++)
        {
            if (!chechboxes[i].isOn)
                return;
        }

        thisButton.interactable = true;
    }
}
