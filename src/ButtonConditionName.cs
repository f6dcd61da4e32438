/*
 * Keeps the button on this object interactable only while every listed input field holds text,
 * rechecking when editing ends and once at start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ButtonConditionName : MonoBehaviour
{
    public InputField[] inputFields;

    private Button thisButton;

    public void Start()
    {
        thisButton = GetComponent<Button>();
        if (!thisButton)
            return;

        for (int i = 0; i < inputFields.Length; i++)
        {
            inputFields[i].onEndEdit.AddListener(CheckConditions);
        }
        CheckConditions(string.Empty);
    }

    public void CheckConditions(string newValue)
    {
        // The argument is ignored and each field's text is read instead; an empty field array
        // leaves the button enabled.
        thisButton.interactable = false;

        for (int i = 0; i < inputFields.Length; i++)
        {
            if (inputFields[i].text.Length == 0)
                return;
        }

        thisButton.interactable = true;
    }
}
