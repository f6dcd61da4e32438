/*
 * Scales this object uniformly once at start, using sizeAtHome for HOME and sizeAtGiant for any
 * other game type.
 */
using UnityEngine;

public class ContentScaler : MonoBehaviour
{
    public float sizeAtGiant = 1f;
    public float sizeAtHome = 1f;
    public void Start()
    {
        transform.localScale = Vector3.one * (Config.GAME_TYPE == GameType.HOME ? sizeAtHome : sizeAtGiant);
    }
}
