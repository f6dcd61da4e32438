/*
 * Plays the AudioSource on this object whenever a button under a Field is clicked. The listeners
 * are wired once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class DefaultButtonClickSound : MonoBehaviour
{
    private AudioSource sourceSound;

    public void Start()
    {
        sourceSound = GetComponent<AudioSource>();

        // Only active Field objects that exist when Start runs are wired. The true flag below
        // still reaches their inactive child buttons.
        Field[] tabs = FindObjectsOfType<Field>();

        for (int i = 0; i < tabs.Length; i++)
        {
            Button[] currentTabButtons = tabs[i].GetComponentsInChildren<Button>(true);
            for (int j = 0; j < currentTabButtons.Length; j++)
            {
                currentTabButtons[j].onClick.AddListener(() => sourceSound.Play());
            }
        }
    }
}
