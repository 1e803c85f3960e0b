/*
 * Holds five integer stats, which XmlSerializer writes as attributes of a LeaderStats element. The
 * list constructor reads the first five entries in order and clamps each to -10..10, while
 * setmyparam writes one stat by index without clamping.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System.Xml.Serialization;

[XmlRoot("LeaderStats")]
public class LeaderStats
{
    [XmlAttribute("religion")]
    public int Religion;
    [XmlAttribute("techno")]
    public int Techno;
    [XmlAttribute("secu")]
    public int Secu;
    [XmlAttribute("ecolo")]
    public int Ecolo;
    [XmlAttribute("economie")]
    public int Economie;

    /// <summary>
    /// lst needs at least five items or indexing throws, and extra items are ignored. Example: {12,
    /// -3, -15, 0, 10} gives Religion 10, Techno -3, Secu -10, Ecolo 0, Economie 10.
    /// </summary>
    public LeaderStats(List<int> lst)
    {
        Religion = Mathf.Min(10, Mathf.Max(-10, lst[0]));
        Techno = Mathf.Min(10, Mathf.Max(-10, lst[1]));
        Secu = Mathf.Min(10, Mathf.Max(-10, lst[2]));
        Ecolo = Mathf.Min(10, Mathf.Max(-10, lst[3]));
        Economie = Mathf.Min(10, Mathf.Max(-10, lst[4]));
    }
    /// <summary>
    /// XmlSerializer needs a parameterless constructor to create the object before it fills the
    /// attributes.
    /// </summary>
    public LeaderStats()
    { }

    /// <summary>
    /// param 0 to 4 selects Religion, Techno, Secu, Ecolo and Economie in that order; any other
    /// value changes nothing.
    /// </summary>
    public void setmyparam(int param, int i)
    {
        if (param == 0)
        {
            Religion = i;
        }
        else
        {
            if (param == 1)
            {
                Techno = i;
            }
            else
            {
                if (param == 2)
                {
                    Secu = i;
                }
                else
                {
                    if (param == 3)
                    {
                        Ecolo = i;
                    }
                    else
                    {
                        if (param == 4)
                        {
                            Economie = i;
                        }
                    }
                }
            }
        }
    }
}
