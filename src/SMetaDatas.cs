/*
 * XML-serialized record of cross-game statistics, with counters stored as attributes and bool
 * lists written as repeated child elements. The parameterless constructor serves XmlSerializer and
 * leaves every list empty, while SMetaDatas(k) pre-sizes the lists for a fresh record.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("SMetaDatas")]
public class SMetaDatas
{
	[XmlAttribute("mintune")]
	public int mintune = 100000;

	[XmlAttribute("maxtune")]
	public int maxtune = 100000;

	[XmlAttribute("gamestarted")]
	public int gamestarted;

	[XmlAttribute("gamefinished")]
	public int gamefinished;

	[XmlAttribute("gamewon")]
	public int gamewon;

	[XmlAttribute("maxplanete")]
	public int maxplanete;

	/// <summary>
	/// Existing files are read by the XML names, not the field names, and several differ from their
	/// fields, as coupbass does here.
	/// </summary>
	[XmlAttribute("coupbass")]
	public int coupsbassubis;

	[XmlAttribute("coupbasesqui")]
	public int coupsbasesquive;

	[XmlAttribute("coupsbasr")]
	public int coupsbasrate;

	[XmlAttribute("coupsbasreussi")]
	public int coupsbasreussi;

	[XmlAttribute("dayinjail")]
	public int dayinjail;

	/// <summary>
	/// Without XmlArray, each bool is written as a repeated succesach element directly under the
	/// root, with no wrapper element.
	/// </summary>
	[XmlElement("succesach")]
	public List<bool> successfulach;

	[XmlElement("usedcons")]
	public List<bool> usedcons;

	[XmlElement("planetvisited")]
	public List<bool> PlanetVisited;

	[XmlElement("sectorvisited")]
	public List<bool> SectorVisited;

	[XmlElement("leaderswins")]
	public List<bool> LeaderWins;

	[XmlElement("coupsbasf")]
	public List<bool> coupsbasfait;

	/// <summary>
	/// XmlSerializer needs this public parameterless constructor; field initializers still set
	/// mintune and maxtune to 100000.
	/// </summary>
	public SMetaDatas()
	{
		successfulach = new List<bool>();
		usedcons = new List<bool>();
		PlanetVisited = new List<bool>();
		SectorVisited = new List<bool>();
		LeaderWins = new List<bool>();
		coupsbasfait = new List<bool>();
	}

	/// <summary>
	/// PlanetVisited always gets 30 entries and successfulach gets k. SectorVisited, LeaderWins and
	/// coupsbasfait get min(k, 6), and usedcons gets min(k, 4). For example, k = 10 gives 30, 10,
	/// 6, 6, 6 and 4.
	/// </summary>
	public SMetaDatas(int k)
	{
		usedcons = new List<bool>();
		PlanetVisited = new List<bool>();
		successfulach = new List<bool>();
		LeaderWins = new List<bool>();
		SectorVisited = new List<bool>();
		coupsbasfait = new List<bool>();
		for (int j = 0; j < 30; j++)
		{
			PlanetVisited.Add(item: false);
		}
		for (int i = 0; i < k; i++)
		{
			successfulach.Add(item: false);
			if (i >= 6)
			{
				continue;
			}
			SectorVisited.Add(item: false);
			LeaderWins.Add(item: false);
			coupsbasfait.Add(item: false);
			if (i < 4)
			{
				usedcons.Add(item: false);
			}
		}
	}
}
