/*
 * Keeps one PlayerData in memory and stores it as XML in a file under the persistent data folder.
 * Awake sets the path and serializer and keeps the object alive across scene loads. Start then
 * loads the file, so Save and Load depend on Awake having run. Other code reaches the component
 * through Instance, which finds it by tag.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class XmlManager : MonoBehaviour {

    public PlayerData data;
    private string path;
    private XmlSerializer serializer;
    private static XmlManager instance;
    
    public static XmlManager Instance {
        get {
            if(instance == null)
            {
                // Lazy lookup relies on exactly one object tagged "XmlManager" carrying this
                // component; with none, holder is null and the next line throws.
                var holder = GameObject.FindGameObjectWithTag("XmlManager");
                instance = holder.GetComponent<XmlManager>();
            }

            return instance;
        }
    }

    private void Awake() {
        // Only a missing PlayerData gets a fresh default; one assigned beforehand is kept.
        if(data == null)
            data = new PlayerData();
        DontDestroyOnLoad(gameObject);
        path = Path.Combine(Application.persistentDataPath, "comfySave.purr");
        serializer = new XmlSerializer(typeof(PlayerData));
    }

    private void Start() {
        Load();
    }

    public void Save()
    {
        if(data == null)
            data = new PlayerData();

        // FileMode.Create truncates any existing file, so every save overwrites it whole.
        using(FileStream fs = new FileStream(path, FileMode.Create))
        {
            XmlTextWriter writer = new XmlTextWriter(fs, System.Text.Encoding.UTF8);
            serializer.Serialize(writer, data);
        }
    }

    private void Load()
    {
        // Writing a default file on first run means the open below always finds one.
        if(!File.Exists(path))
            Save();

        using(FileStream fs = new FileStream(path, FileMode.Open))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // Forbidding DTDs and clearing the resolver keeps the reader from processing
            // declarations or fetching external resources.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using(XmlReader reader = XmlReader.Create(fs, settings))
            {
                // Replaces the in-memory data entirely, discarding any values set before Start.
                data = serializer.Deserialize(reader) as PlayerData;
            }
        }
    }
}
