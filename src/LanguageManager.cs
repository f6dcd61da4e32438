/*
 * Loads one language's labels from an XML file in StreamingAssets and looks them up by id through
 * a lazily created singleton. GetLabel loads Config.DEFAULT_LANGUAGE on first use and tries again
 * on each call until a load succeeds. Unknown ids fall back to a fixed default label.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

using UnityEngine;

/// <summary>
/// Class to Manage the language in the game and Database
/// </summary>
public class LanguageManager
{
    /// <summary>
    /// Label in the xml file
    /// </summary>
    [XmlRoot("LabelCollection")]
    public class LabelContainer
    {
        [XmlArray("Labels")]
        [XmlArrayItem("Label")]
        public List<Label> labels = new List<Label>();
    }

    /// <summary>
    /// Represents a label
    /// id - label for the local id
    /// label - translation
    /// </summary>
    public class Label
    {
        [XmlAttribute("id")]
        public string id;

        [XmlAttribute("value")]
        public string label;

        public Label()
        {
        }

        public Label(string id, string label)
        {
            this.id = id;
            this.label = label;
        }
    }


    private bool initialized = false;

    /// <summary>
    /// Instance of the LanguageManager
    /// </summary>
    private static LanguageManager instance;
    public static LanguageManager Instance
    {
        get
        {
            if (instance == null) instance = new LanguageManager();
            return instance;
        }
    }

    /// <summary>
    /// Container of all language
    /// </summary>
    private LabelContainer container;

    /// <summary>
    /// Initialize for target language
    /// </summary>
    /// <param name="lang"></param>
    public void Init(string lang)
    {
        try
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LabelContainer));
            string fileName = Path.Combine(Application.streamingAssetsPath, lang + ".xml");

            byte[] data;

            // Paths with a URL scheme are fetched through WWW, blocking in a loop until done;
            // plain file paths are read directly.
            if (fileName.Contains("://"))
            {
                var www = new WWW(fileName);

                while (!www.isDone) { }
                data = www.bytes;
                www.Dispose();
            }
            else
            {
                data = File.ReadAllBytes(fileName);
            }

            MemoryStream ms = new MemoryStream(data);
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited and no resolver is set, so the file cannot pull in
            // external entities.
            settings.ProhibitDtd = true;
            settings.XmlResolver = null;
            container = serializer.Deserialize(XmlReader.Create(ms, settings)) as LabelContainer;

			ms.Close();

            // Set only after a successful parse; after a failure it stays false, so the next
            // GetLabel call runs Init again.
            initialized = true;
        }
        catch (System.Exception e)
        {
            Debug.LogError("Language initialization error: " + e.Message);
        }

    }

    private static Label defaultLabel = new Label("no_text", "nincs felvitt szövegcimke");

    public string GetLabel(string id)
    {
        if (!initialized) Init(Config.DEFAULT_LANGUAGE);

        try
        {
            // The first label with a matching id wins; with no match, the default label's text is
            // returned.
            return container.labels.Where(x => x.id.Equals(id)).DefaultIfEmpty(defaultLabel).FirstOrDefault().label;
        }
        catch (System.NullReferenceException)
        {
            // Reached when the container is null after a failed load, or when a label checked
            // before the match has a null id.
            return "Language not initialized";
        }
    }
}
