using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manage the language by changing the image by language names
/// </summary>
[RequireComponent(typeof(Image))]
public class LocalizeImage : MonoBehaviour
{
    [Serializable]
    public struct LocalizedImage
    {
        public string name; //Name of the language
        public Sprite img;  //Sprite
    }

    public LocalizedImage[] localizedImages = new[] { new LocalizedImage(){name = "hu"}, new LocalizedImage(){name = "en"} };

    public void OnEnable()
    {
        Translate();
    }

    public void Translate()
    {
        for (var i = 0; i < localizedImages.Length; i++)
        {
            if (localizedImages[i].name == Config.DEFAULT_LANGUAGE)
            {
                GetComponent<Image>().sprite = localizedImages[i].img;
            }
        }
    }
}
