/*
 * A planet records how each leader's stats stand on it, and computes the stats it currently wants
 * from its race and the event gauges. Init builds one LeaderStats per entry of
 * GameStateController.Instance.leaders, in that order, starting from the race's initial stats and
 * nudging leaders of the planet's own race. The list lives in a PlaneteData so it is saved with
 * the planet's counters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class Planete : MonoBehaviour
{
    public Sector secteur;
    public PlaneteType type;
    public int number;
    public Race race;
    //Used only for Save
    public PlaneteData pd;
    public List<LeaderStats> AllLeadersview { get { return pd.AllLeadersview; } set { pd.AllLeadersview = value; } }

    /// <summary>
    /// Rebuilt on every read. It copies the race's stats, sets each index from MaxJauges to 10,
    /// then sets each index from MinJauges to -10, so an index in both lists ends at -10.
    /// </summary>
    public LeaderStats Personnalview
    {
        get
        {
            List<int> ahum = new List<int>(race.LeaderStats);
            foreach (int j in EventCardManager.instance.MaxJauges())
            {
                ahum[j] = 10;
            }
            foreach (int j in EventCardManager.instance.MinJauges())
            {
                ahum[j] = -10;
            }

            return new LeaderStats(ahum);
        }
    }


    public void Init()
    {
        pd = new PlaneteData();
        AllLeadersview = new List<LeaderStats>();
        List<Leader> leaders = GameStateController.Instance.leaders;
        int i = 0;
        // Position i in AllLeadersview matches position i in the leaders list.
        foreach (Leader leader in leaders)
        {
            AllLeadersview.Add(new LeaderStats(race.LeaderStatsinit));
            if (leader.race == race)
            {
                // On each stat, an own-race leader starts 2 below the wanted value when at or
                // above it, and 2 above when below it. Example: initial Ecolo 3 against wanted 3
                // gives 1.
                if (AllLeadersview[i].Ecolo >= Personnalview.Ecolo) { AllLeadersview[i].Ecolo -= 1; AllLeadersview[i].Ecolo -= 1; }
                else { AllLeadersview[i].Ecolo += 1; AllLeadersview[i].Ecolo += 1; }

                if (AllLeadersview[i].Religion >= Personnalview.Religion) { AllLeadersview[i].Religion -= 1; AllLeadersview[i].Religion -= 1; }
                else { AllLeadersview[i].Religion += 1; AllLeadersview[i].Religion += 1; }

                if (AllLeadersview[i].Secu >= Personnalview.Secu) { AllLeadersview[i].Secu -= 1; AllLeadersview[i].Secu -= 1; }
                else { AllLeadersview[i].Secu += 1; AllLeadersview[i].Secu += 1; }

                if (AllLeadersview[i].Economie >= Personnalview.Economie) { AllLeadersview[i].Economie -= 1; AllLeadersview[i].Economie -= 1; }
                else { AllLeadersview[i].Economie += 1; AllLeadersview[i].Economie += 1; }

                if (AllLeadersview[i].Techno >= Personnalview.Techno) { AllLeadersview[i].Techno -= 1; AllLeadersview[i].Techno -= 1; }
                else { AllLeadersview[i].Techno += 1; AllLeadersview[i].Techno += 1; }
            }
            i++;
        }
    }
}

public class PlaneteData
{
    [XmlAttribute("dayconf")]public int dayconfblock;
    [XmlAttribute("daypub")] public int daypubblock;
    [XmlAttribute("daylevee")] public int dayleveeblock;
    [XmlAttribute("nbcom")] public int nbcom;
    [XmlAttribute("nblevee")] public int nblevees;
    [XmlArray("AllLeadersview")]
    [XmlArrayItem("Elementsview")]
    public List<LeaderStats> AllLeadersview = new List<LeaderStats>();

}
