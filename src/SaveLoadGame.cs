/*
 * Writes the game state held by a GameStateController to xmlsave.xml in the persistent data folder
 * and reads it back with XmlSerializer. Save deletes the file instead when the controller's time
 * is not positive. Datas is the file's root, and SerializableDictionary gives a Dictionary an
 * item/key/value XML form.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class GameSaveLoad : MonoBehaviour
{
    [SerializeField] private GameStateController gsc;
    public void Save()
    {
        if (gsc.Timeingame > 0)
        {
            Debug.LogWarning("SAVE");
            var serializer = new XmlSerializer(typeof(Datas));
            // FileMode.Create replaces any earlier save.
            using (var stream = new StreamWriter(File.Open(Application.persistentDataPath + "/xmlsave.xml", System.IO.FileMode.Create)))
            {
                serializer.Serialize(stream, gsc.alldatas);
            }
        }
        else
        {
            // File.Delete does not throw when no save exists.
            File.Delete(Application.persistentDataPath + "/xmlsave.xml");
        }
    }

    public void Load()
    {
        var serializer = new XmlSerializer(typeof(Datas));
        // FileMode.Open throws when there is no save file.
        using (var stream = new StreamReader(File.Open(Application.persistentDataPath + "/xmlsave.xml", System.IO.FileMode.Open)))
        using (var reader = System.Xml.XmlReader.Create(stream, new System.Xml.XmlReaderSettings { DtdProcessing = System.Xml.DtdProcessing.Prohibit, XmlResolver = null }))
        {
            var datacontainer = serializer.Deserialize(reader) as Datas;
            gsc.alldatas = datacontainer;
        }
    }
}

/// <summary>
/// Members absent from a save keep these initializer values, since the serializer builds the object
/// first and sets only what it reads.
/// </summary>
[XmlRoot(ElementName = "Datas", IsNullable = false)]
public class Datas
{
    [XmlAttribute("chosen")]
    public int chosencarac;
    [XmlAttribute("time")]
    public int TimeinGame = 100;

    /// <summary>
    /// An XmlElement list is written as repeated planetedatas elements with no wrapper.
    /// </summary>
    [XmlElement("planetedatas")]
    public List<PlaneteData> PlaneteDatas = new List<PlaneteData>();

    [XmlElement("playerdatas")]
    public List<PlayerData> PlayerDatas = new List<PlayerData>();

    [XmlElement("touslesflux")]
    public List<Flux> touslesflux = new List<Flux>();

    [XmlElement("events")]
    public CardEventDatas ced = new CardEventDatas();

    [XmlAttribute("dayblockgeopol")]
    public int dayblockgeopol = 10;
    [XmlAttribute("dayblockanalyst")]
    public int dayblockanalyst = 5;
    [XmlAttribute("dayblockdiplomate")]
    public int dayblockdiplomate = 15;
    /// <summary>
    /// Saves rely on the attribute strings, not field names; changing a string breaks old files.
    /// </summary>
    [XmlAttribute("dayblockbps")]
    public int dayblockdbp = 20;

    [XmlAttribute("lasthit")]
    public int lasthitonplayer = 20;
}

/// <summary>
/// Each entry becomes an item holding key and value elements around the serialized key or value.
/// </summary>
[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
    public System.Xml.Schema.XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        // An empty wrapper has no end tag, so reading stops after consuming it.
        var wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
            return;

        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            var key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            var value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // A key repeated in the file makes Add throw.
            Add(key, value);

            reader.ReadEndElement();
            // Skips whitespace so the loop test sees the next item or the wrapper's end tag.
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        // The caller writes the wrapper element, so only items are written here.
        var keySerializer = new XmlSerializer(typeof(TKey));
        var valueSerializer = new XmlSerializer(typeof(TValue));

        foreach (var key in Keys)
        {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            var value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
}
