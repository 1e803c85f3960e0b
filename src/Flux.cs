/*
 * Holds one XML-serialized record: its text, tag and date as attributes.
 */
using System.Xml.Serialization;

public class Flux
{
    [XmlAttribute("txt")]
    public string text;
    [XmlAttribute("tag")]
    public FluxTag tag;
    [XmlAttribute("date")]
    public int date;

    public Flux()
    {

    }
}
