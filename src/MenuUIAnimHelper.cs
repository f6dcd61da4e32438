/*
 * Drives an Animator's ScreenIndex, PopupIndex and HeaderOn parameters for a menu of screens and
 * popups; screen changes are ignored while a popup is shown.
 */
using UnityEngine;

public class MenuUIAnimHelper : MonoBehaviour
{
    const int screenCount = 6;
    int screenIndex = 0;

    public void ChangeNextScreen()
    {
        if (GetComponent<Animator>().GetInteger("PopupIndex") != 0) return;
        screenIndex = Mathf.Clamp(screenIndex + 1, 0, screenCount);
        GetComponent<Animator>().SetInteger("ScreenIndex", screenIndex);

        CheckHeader();
    }

    public void ChangePrewScreen()
    {
        if (GetComponent<Animator>().GetInteger("PopupIndex") != 0) return;
        // Going back stops at screen 1, while ChangeNextScreen can start from 0.
        screenIndex = Mathf.Clamp(screenIndex - 1, 1, screenCount);
        GetComponent<Animator>().SetInteger("ScreenIndex", screenIndex);

        CheckHeader();
    }

    public void ShowPopup(int index)
    {
        // Stored one higher so 0 can mean no popup; popup 0 becomes 1.
        GetComponent<Animator>().SetInteger("PopupIndex", index + 1);
    }

    public void HidePopup()
    {
        GetComponent<Animator>().SetInteger("PopupIndex", 0);
    }

    private void CheckHeader()
    {
        // The header is on for screens 2 to 5.
        GetComponent<Animator>().SetBool("HeaderOn", screenIndex > 1 && screenIndex < screenCount);
    }
}
