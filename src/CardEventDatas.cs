using System.Xml.Serialization;

/// <summary>
/// Event card state saved with the game.
/// </summary>
public class CardEventDatas
{
    /// <summary>
    /// Index in EventCardManager.AllEvents of the card in play, -1 before the first one.
    /// </summary>
    [XmlAttribute("current")]
    public int current = -1;
}
