/*
 * Static helpers: two loops switch the active flag of each direct child of a GameObject, and a
 * lookup returns a preset label string for an integer from 0 to 49.
 */
using UnityEngine;

public class Utils {

    public static void DisableChildrens(GameObject gameObject)
    {
        // Only direct children change; grandchildren keep their own flag.
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public static void EnableChildrens(GameObject gameObject)
    {
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Valid input is 0 to 49; any other i throws IndexOutOfRangeException. For example, 5 returns
    /// the sixth entry.
    /// </summary>
    public static string GetPostfixedNumber(int i)
    {
        // The table is rebuilt on every call.
        string[] post = new string[50] { "0-ás", "1-es", "2-es", "3-as", "4-es", "5-ös", "6-os", "7-es", "8-as", "9-es", "10-es", "11-es", "12-es", "13-as", "14-es", "15-ös", "16-os", "17-es", "18-as", "19-es", "20-as", "21-es", "22-es", "23-as", "24-es", "25-ös", "26-os", "27-es", "28-as", "29-es", "30-as", "31-es", "32-es", "33-as", "34-es", "35-ös", "36-os", "37-es", "38-as", "39-es", "40-es", "41-es", "42-es", "43-as", "44-es", "45-ös", "46-os", "47-es", "48-as", "49-es" };
        return post[i];
    }
}
