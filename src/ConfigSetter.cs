/*
 * Lets UI events overwrite Config values; a language change also reinitialises LanguageManager and
 * then calls Translate on every active LocalizeText and LocalizeImage.
 */
using UnityEngine;

public class ConfigSetter : MonoBehaviour
{
    public void ChangeLanguage(string newLang)
    {
        Config.DEFAULT_LANGUAGE = newLang;

        LanguageManager.Instance.Init(Config.DEFAULT_LANGUAGE);

        // FindObjectsOfType skips inactive objects, so their components are not retranslated here.
        LocalizeText[] localizeTexts = FindObjectsOfType<LocalizeText>();
        foreach (var text in localizeTexts)
        {
            text.Translate();
        }

        LocalizeImage[] localizeImages = FindObjectsOfType<LocalizeImage>();
        foreach (var image in localizeImages)
        {
            image.Translate();
        }
    }

    public void ChangeName(string newName)
    {
        Config.NAME = newName;
    }

    public void ChangeGameType(GameType game)
    {
        Config.GAME_TYPE = game;
    }
}
