/*
 * Passes its Inspector-set game type to the referenced ConfigSetter.
 */
using UnityEngine;

public class EnumSetter : MonoBehaviour
{
    public GameType gameType;
    public ConfigSetter configSetter;

    public void SetGameType()
    {
        configSetter.ChangeGameType(gameType);
    }
}
