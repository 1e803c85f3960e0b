/*
 * Runs one player, human or computer, on the planet map, keeping its saved state in a PlayerData
 * that most properties read and write through. A human move is a coroutine chain, MoveTo then
 * DoMoveAndPayTrip, that pays tune per day, advances game time, waits for card panels, marks
 * planets and sectors visited and saves. A computer move pays at once and sets dayblock so its
 * turns are skipped for the trip. Each computer turn in DoStuff refuels tune, holds a conference
 * that pulls its stats toward the planet's wanted view, or moves to the top planet ranked by
 * potentialplanete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using Facebook.Unity;
using System.Linq;
using System.Xml.Serialization;

public class Player : MonoBehaviour
{
    public Color col;
    public Map map;
    public GameObject MovePanel;
    public GameStateController state;
    public Leader ld;
    public Planete FantomePlanete;
    /// <summary>
    /// Each read searches map.planetes for the planet whose number equals currentPlanetint, and
    /// First throws when none matches. Writing stores only the number, so recolouring and sector
    /// checks happen in the currentPlanetint setter.
    /// </summary>
    public Planete currentPlanet { get { return map.planetes.Where(p => p.number == currentPlanetint).First(); } set { currentPlanetint = value.number; } }
    //Used for Save
    public PlayerData pd = new PlayerData();
    /// <summary>
    /// For a human, the old planet is whitened and its sector captured before pd changes. Check()
    /// then runs on both the sector left and the sector entered, and the new planet gets the
    /// highlight colour. Computer players only store the number.
    /// </summary>
    public int currentPlanetint { get { return pd.currentPlanetint; } set { if (!ia) { currentPlanet.GetComponent<Image>().color = new Color(1, 1, 1); } var secteur = currentPlanet.secteur; pd.currentPlanetint = value; if (!ia) { secteur.Check(); currentPlanet.secteur.Check(); currentPlanet.GetComponent<Image>().color = new Color(200f / 255f, 0 / 255f, 81f / 255f); } } }
    public int infamie { get { return pd.infamie; } set { pd.infamie = value; } }
    public List<int> lockedplanetes { get { return pd.lockedplanetes; } set { pd.lockedplanetes = value; } }
    /// <summary>
    /// The number is added even if already present, and DeLockMe's List.Remove drops one copy only;
    /// both methods refresh every open PlaneteInfo2 and the MoveToPanel for that planet.
    /// </summary>
    public void LockMe(Planete pla)
    {
        lockedplanetes.Add(pla.number);
        if (FindObjectOfType<PlaneteInfo2>() != null)
        {
            foreach (PlaneteInfo2 pi in FindObjectsOfType<PlaneteInfo2>())
            {
                pi.CheckCad();
            }
        }
        if (FindObjectOfType<MoveToPanel>() != null)
        { FindObjectOfType<MoveToPanel>().CheckCad(pla); }
    }
    public void DeLockMe(Planete pla)
    {
        lockedplanetes.Remove(pla.number);
        if (FindObjectOfType<PlaneteInfo2>() != null)
        {
            foreach (PlaneteInfo2 pi in FindObjectsOfType<PlaneteInfo2>())
            {
                pi.CheckCad();
            }
        }
        if (FindObjectOfType<MoveToPanel>() != null)
        { FindObjectOfType<MoveToPanel>().CheckCad(pla); }
    }
    /// <summary>
    /// For the human, widens the MetaDatas record of lowest and highest tune and calls
    /// state.UpdateTune; computer players only store the value.
    /// </summary>
    public int tune { get { return pd.tune; } set { if (!ia) { if (MetaDatas.instance.mintune > value) { MetaDatas.instance.mintune = value; } else if (MetaDatas.instance.maxtune < value) { MetaDatas.instance.maxtune = value; } state.UpdateTune(); }pd.tune = value; } }
    /// <summary>
    /// The human's first positive value records this companion as used. The list is copied and reassigned
    /// so MetaDatas sees a setter call and not an in-place change.
    /// </summary>
    public int geopol { get { return pd.geopol; } set { if (!ia && value > 0 && !MetaDatas.instance.usedcons[1]) { List<bool> mylist = new List<bool>(MetaDatas.instance.usedcons); mylist[1] = true; MetaDatas.instance.usedcons = mylist; }pd.geopol = value; state.UpdateButtons(); } }
    /// <summary>
    /// Same pattern as geopol on usedcons index 2; it also refreshes the companions of an open
    /// SecteurView.
    /// </summary>
    public int diplomate { get { return pd.diplomate; } set { if (!ia && value > 0 && !MetaDatas.instance.usedcons[2]) { List<bool> mylist = new List<bool>(MetaDatas.instance.usedcons); mylist[2] = true; MetaDatas.instance.usedcons = mylist; }pd.diplomate = value; state.UpdateButtons(); if (FindObjectOfType<SecteurView>() != null) { FindObjectOfType<SecteurView>().UpdateCompanions(); } } }
    /// <summary>
    /// Same pattern on usedcons index 0, with the SecteurView refresh made before UpdateButtons.
    /// </summary>
    public int analyst { get { return pd.analyst; } set { if (!ia && value > 0 && !MetaDatas.instance.usedcons[0]) { List<bool> mylist = new List<bool>(MetaDatas.instance.usedcons); mylist[0] = true; MetaDatas.instance.usedcons = mylist; }pd.analyst = value; if (FindObjectOfType<SecteurView>() != null) { FindObjectOfType<SecteurView>().UpdateCompanions(); } state.UpdateButtons(); } }
    public bool ia { get { return pd.ia; } set { pd.ia = value; } }
    public int dayblock { get { return pd.dayblock; } set { pd.dayblock = value; } }
    /// <summary>
    /// Set only while DoMoveAndPayTrip counts days; DoStuff reads it on the human player to choose
    /// DoProblemeIA over DoDebatIA.
    /// </summary>
    public bool travelling;
    public bool crewreb { get { return pd.crewreb; } set { pd.crewreb = value; } }
    public bool cancelnextconf { get { return pd.cancelnextconf; } set { pd.cancelnextconf = value; } }

    public void BeginGame()
    {
        // Starts on the first map planet of the leader's race; First throws if the map has none.
        currentPlanet = map.planetes.Where(p => p.race == ld.race).First();
        if (!ia) 
        { 
            List<bool> mylist = new List<bool>(MetaDatas.instance.PlanetVisited);
            mylist[currentPlanet.number] = true;
            MetaDatas.instance.PlanetVisited = mylist;
        }
        // Goes through the tune setter, so the human's MetaDatas tune record includes the starting
        // amount.
        tune = ld.StartTune;
        // The leader's startsit indexes AllEvents, and that situation is resolved for this player
        // at the starting planet.
        FindObjectOfType<SituationCardManager>().Resolve(FindObjectOfType<SituationCardManager>().AllEvents[ld.startsit],this,currentPlanet,false);
    }
    public List<int> Situations { get { return pd.situations; } set{pd.situations = value;} }
    public List<int> SituationsKeyNb { get { return pd.situationskeynb; } set { pd.situationskeynb = value; } }

    public void StartPlayer(int i)
    {
        // Integer Random.Range excludes the top, so iaint is 0, 1 or 2. potentialplanete uses it
        // to weight sector distance, own score and the other players' minimum score.
        pd.iaint = UnityEngine.Random.Range(0, 3);
        // Player 0 gets a fixed colour; others get a random one with blue held at or below 0.5.
        if (i == 0)
        {
            col = new Color(179f / 255f, 77f / 255f, 0.1f);
        }
        else
        {
            col = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 0.5f), 1f);
        }
        GetComponent<Image>().color = col;
        // Sits on the current planet's x and y, with z forced to 0.
        transform.position = new Vector3(currentPlanet.transform.position.x, currentPlanet.transform.position.y, 0);
    }
    public void PutMovePanel(Planete temp, Button but)
    {
        // The panel is parented to the first Canvas found, and the button is moved last among its
        // siblings so it draws above them.
        var movepanel = Instantiate(MovePanel,FindObjectOfType<Canvas>().transform).GetComponent<MoveToPanel>();
        but.transform.SetAsLastSibling();
        movepanel.PutPlanete(temp, currentPlanet, but);
    }

    public void DoStuff()
    {
        // A computer player with dayblock days left, as after DoMoveAndPayTripIA, does nothing
        // this turn.
        if (dayblock > 0)
        {
            return;
        }
        else if (tune < 5000)
        {
            // Below 5000 tune, the turn is spent gaining 5000 instead of acting.
            IALFMoyenne();
        }
        else
        {

            // An attack on the human player needs all of these: no dayblockbp, no active defence
            // on the human, a "dif" setting other than 0, lasthitonplayer above 8, the human first
            // in list, Timeingame under 95, and a one-in-ten roll.
            if (GameStateController.Instance.dayblockbp <= 0 && GameStateController.Instance.perso.pd.daydefended <= 0 && PlayerPrefs.GetInt("dif",1) != 0 && GameStateController.Instance.lasthitonplayer > 8) {
                if (GameStateController.Instance.list[0].Key == GameStateController.Instance.perso && GameStateController.Instance.Timeingame < 95 && UnityEngine.Random.Range(0, 10) == 0) {
                    GameStateController.Instance.lasthitonplayer = 0;
                    // A travelling human gets DoProblemeIA; otherwise a debate runs, announced
                    // only when DoDebatIA returns true.
                    if (GameStateController.Instance.perso.travelling)
                    {
                        var mybool = BadPanel.DoProblemeIA(GameStateController.Instance.perso, this);
                    }
                    else
                    {
                        var mybool = BadPanel.DoDebatIA(GameStateController.Instance.perso, this);
                        if (mybool) { GameStateController.Instance.ShowPanel(LocalizationManager.instance.GetLocalizedValue(GameStateController.Instance.perso.ld.name) + " " + LocalizationManager.instance.GetLocalizedValue("subidebathoul")); }
                    }
                }
            }
            // The check is against the human player's locked list. Standing on a planet the human
            // locked sends this player to its top ranked planet and resets its conference count.
            if (GameStateController.Instance.perso.lockedplanetes.Contains(currentPlanet.number)){
                var pla = potentialplanete();
                StartMove(pla[0]);
                pd.nbconfll = 0;
            }
            else 
                if (pd.nbconfll < 2 && GameStateController.Instance.Score[currentPlanet].ElementAt(0).Key == this){
                    IAConf();
                    pd.nbconfll++;
                }
                else if (pd.nbconfll > 2) {
                    var pla = potentialplanete();
                    StartMove(pla[0]);
                    pd.nbconfll = 0;
            }
            else {
                var pla = potentialplanete();
                // Stays to confer when the current planet is among the five best ranked
                // candidates; otherwise moves to the best one.
                if (pla.IndexOf(currentPlanet) < 5) { IAConf(); pd.nbconfll++; }
                else { StartMove(pla[0]); pd.nbconfll = 0;
                }
            }
        }
        
    }

    /// <summary>
    /// Scores every planet of state.map and returns them best first. Each Score entry is read as an
    /// ordered list of player/value pairs, treated as having the leader at index 0, and it needs at
    /// least six entries because ElementAt(5) is read.
    /// </summary>
    private List<Planete> potentialplanete()
    {
        Planete temp;
        Dictionary<Planete, float> furthervalue = new Dictionary<Planete, float>();
        foreach (var item in state.map.planetes)
        {
            temp = item;
            var firstpl = GameStateController.Instance.Score[temp].ElementAt(0).Value;
            var secondpl = GameStateController.Instance.Score[temp].ElementAt(1).Value;
            var compscore = GameStateController.Instance.CompLeaderStats(temp.Personnalview, new LeaderStats(temp.race.LeaderStatsinit));
            bool secured = false;
            if (firstpl != secondpl)
            {
                // With no tie at the top, a planet this player leads scores -1000 when compscore
                // minus ValuesPla for the race's lvl still exceeds the leading value. Such a
                // planet skips the distance and lock terms.
                if (GameStateController.Instance.Score[temp].ElementAt(0).Key == this && compscore - GameStateController.Instance.ValuesPla[temp.race.lvl] > firstpl)
                { furthervalue.Add(temp, -1000); secured = true; }
            }
            if (!secured)
            {
                // Distance term: same sector 10 + 5*iaint, neighbouring sector 5 + 5*iaint,
                // otherwise -10.
                if (currentPlanet.secteur == temp.secteur) { furthervalue.Add(temp, 10 + pd.iaint*5); }
                else if (currentPlanet.secteur.neighbors.Contains(temp.secteur.number)) { furthervalue.Add(temp, 5 + pd.iaint * 5); }
                else { furthervalue.Add(temp, -10); }
                // Adds this player's own Score value times (1 + iaint), capped at 50, plus a roll
                // from 0 to 4. Example: iaint 1, neighbouring sector and own score 20 give 10 + 40
                // + roll.
                furthervalue[temp] += Mathf.Min((1+pd.iaint) * (GameStateController.Instance.Score[temp].Where(p => p.Key == this).ElementAt(0).Value), 50)+UnityEngine.Random.Range(0,5);
                // iaint 1 favours planets whose lowest score is high, iaint 2 favours planets with
                // a low minimum, and iaint 0 ignores it.
                if (pd.iaint == 1) {
                    furthervalue[temp] += GameStateController.Instance.Score[temp].Min(p => p.Value);
                }
                else if (pd.iaint == 2) {
                    furthervalue[temp] -= GameStateController.Instance.Score[temp].Min(p => p.Value);
                }
                foreach (var item2 in GameStateController.Instance.AllPlayers)
                {
                    // A candidate locked by another player loses 200, and 50 more while that
                    // player stands on it, so computer players avoid locked planets.
                    if (item2 != this && item2.lockedplanetes.Contains(temp.number))
                    {
                        furthervalue[temp] -= 200;
                        if (item2.currentPlanetint == temp.number)
                        {
                            furthervalue[temp] -= 50;
                        }
                    }
                }
            }
            // A planet whose first and sixth Score values are equal gains 25.
            if (firstpl == GameStateController.Instance.Score[temp].ElementAt(5).Value) { furthervalue[temp] += 25; }
        }
        List<Planete> pla = new List<Planete>();
        // Sorting on the negated value gives descending order; OrderBy is stable, so equal values
        // keep the map's planet order.
        foreach (var item in furthervalue.OrderBy(p => -p.Value))
        {
            pla.Add(item.Key);
        }
        return pla;
    }

    public void TimePasses()
    {
        // Each companion counter drops by one per day through its setter, so buttons and an open
        // SecteurView refresh; the counters have no floor and go below zero.
        --geopol;
        --diplomate;
        --analyst;
        // daydefended is changed directly on pd, with no refresh and no floor.
        --pd.daydefended;
        // Only dayblock stops at zero.
        if (dayblock > 0)
        {
            dayblock--;
        }
    }

    public void StartMove(Planete pl)
    {
        // A pending mutiny is used up here and replaces the chosen destination with a random
        // planet from indices 0 to 29 of the map.
        if (crewreb)
        {
            crewreb = false;
            pl = state.map.planetes[UnityEngine.Random.Range(0,30)];
            if (!ia) { state.ShowPanel(LocalizationManager.instance.GetLocalizedValue("victimepirate")); }
        }
       // The human coroutine is started on GameStateController.Instance, so it runs on that
       // object; computer moves finish within this call.
       if (!ia) { GameStateController.Instance.StartCoroutine(MoveTo(pl)); } else { MoveToIA(pl); }
    }

    public void MoveToIA(Planete destination)
    {
        // kmp grows by a roll from 18 to 49 per path step, since the int form of Random.Range
        // excludes 50.
        pd.kmp += (UnityEngine.Random.Range(18, 50)) * GetPath(currentPlanet, destination);
        // Trip days are 2 per path step, plus 1 when costmove is on and 1 for a closed destination
        // sector. A pending short trip sets the count to 1 and is consumed, then hyperdrive takes
        // one off but never below 1. Example: a closed neighbouring sector with hyperdrive gives 4
        // + 1 - 1 = 4.
        int l = 2 * GetPath(currentPlanet, destination);
        if (EventCardManager.instance.costmove()) { ++l; }
        if (EventCardManager.instance.isclosedSector(GameStateController.Instance.map.sectors.IndexOf(destination.secteur))) { ++l; }
        if (pd.nextravelshort) { l = 1; pd.nextravelshort = false; }
        if (pd.hyperdrive) { l = Mathf.Max(1, l - 1); }
        DoMoveAndPayTripIA(currentPlanet, destination, l);
        // Moves the player at once, after paying; the dayblock set by DoMoveAndPayTripIA then
        // keeps DoStuff idle for the trip.
        currentPlanet = destination;

    }
    public IEnumerator MoveTo(Planete destination)
    {
        // Waits half a second, plays sound 1 and hides the planet view. It then yields each frame
        // until no Fastinfo(Clone) object remains before computing the trip.
        yield return new WaitForSeconds(0.5f);
        AudioManager.instance.PlaySingle(1);
        map.planeteview.SetActive(false);
        while (GameObject.Find("Fastinfo(Clone)") != null)
        {
            yield return null;
        }
        pd.kmp += (UnityEngine.Random.Range(18,50))*GetPath(currentPlanet,destination);
        // Same day rules as MoveToIA.
        int l = 2*GetPath(destination,currentPlanet);
        if (EventCardManager.instance.costmove()) {++l;}
        if (EventCardManager.instance.isclosedSector(GameStateController.Instance.map.sectors.IndexOf(destination.secteur))) { ++l; }
        if (pd.nextravelshort) {l=1; pd.nextravelshort = false;}
        if (pd.hyperdrive) { l = Mathf.Max(1, l-1); }
        // Started as its own coroutine, so the current planet is whitened without waiting for the
        // trip to end.
        GameStateController.Instance.StartCoroutine(DoMoveAndPayTrip(currentPlanet,destination,l));
        currentPlanet.GetComponent<Image>().color = new Color(1,1,1);
    }

    IEnumerator DoMoveAndPayTrip(Planete fr, Planete to, int l)
    {
        // The whole fare, 2000 tune per day, is paid before the first day passes.
        tune -= 2000 * l;
        travelling = true;
        // Each day advances game time once and yields a frame. For the human, the loop also waits
        // until no CardPanel is open, so cards raised that day are answered before the next day.
        for (float i = 0; i < l; ++i)
        {
            state.TimePasses();
            yield return null;
            if (!ia)
            {
                while (FindObjectOfType<CardPanel>() != null)
                {
                    yield return null;
                }
            }
        }
        travelling=false;
        // The arrival goes through the setter, which recolours planets and checks both sectors.
        currentPlanet = to;
        // A mutiny flagged again by arrival time sends the player to a random planet among indices
        // 0 to 29 instead.
        if (crewreb)
        {
            crewreb = false;
            currentPlanet = state.map.planetes[UnityEngine.Random.Range(0, 30)];
            if (!ia) { state.ShowPanel(LocalizationManager.instance.GetLocalizedValue("victimepirate")); }
        }
        List<bool> mylist = new List<bool>(MetaDatas.instance.PlanetVisited);
        Debug.Log(mylist.Count);
        Debug.Log(to.number);
        // The planet marked as visited is the one arrived at, where a mutiny may have moved the
        // player.
        mylist[currentPlanet.number] = true;
        MetaDatas.instance.PlanetVisited = mylist;
        // The sector counts as visited only when every planet number in it is marked in
        // PlanetVisited, read after the update above.
        bool newsec = true;
        foreach (int i in currentPlanet.secteur.Planetes) {
            if (!MetaDatas.instance.PlanetVisited[i]){
                Debug.LogWarning("LAAAAAAA"+i);
                newsec = false;
            }
        }
        if (newsec) {
            mylist = new List<bool>(MetaDatas.instance.SectorVisited);
            mylist[currentPlanet.secteur.number] = true;
            MetaDatas.instance.SectorVisited = mylist;
        }
        
        // On arrival the map is hidden, the planet view shown and the game saved, in that order.
        map.gameObject.SetActive(false);
        map.planeteview.SetActive(true);
        GameStateController.Instance.gsl.Save();
        yield return null;
    }

    void DoMoveAndPayTripIA(Planete fr, Planete to, int l)
    {
        // Computer trips cost the same 2000 tune per day, but instead of waiting they add l days
        // to dayblock, which TimePasses counts down.
        dayblock += l;
        tune -= 2000*l;
    }
    int GetPath(Planete current, Planete destination)
    {
        // Path length in steps: 1 within a sector, 2 when the destination's sector lists the
        // current sector as a neighbour, 3 otherwise.
        if (destination.secteur == current.secteur) {return 1;}
        if (destination.secteur.neighbors.Contains(current.secteur.number)) {return 2;}
        return 3;
    }

    /// <summary>
    /// Fixed tune grants; DoStuff uses the 5000 one.
    /// </summary>
    void IALFPetite()
    {tune += 1000;}
    void IALFMoyenne()
    {tune += 5000;}
    void IALFGrande()
    {tune += 20000;}
    void IAConf()
    {
        // Conference rolls are Random.Range(mybonus1, mybonus2) with the top excluded: -1 to 5 by
        // default, -1 to 6 with "dif" 0, and 0 to 5 with "dif" 2.
        int mybonus1 = -1;
        int mybonus2 = 6;
        if (PlayerPrefs.GetInt("dif", 1) == 0)
        {
            mybonus1 = -1;
            mybonus2 = 7;
        }
        else if (PlayerPrefs.GetInt("dif", 1) == 2)
        {
            mybonus1 = 0;
            mybonus2 = 6;
        }
        // Each of the five stats of this leader on the planet moves toward the planet's wanted
        // view by the roll. A roll of -1 moves it one step away, and equal stats are left alone.
        // Example: wanted Ecolo 4, current 1 and roll 3 give 4.
        if (!cancelnextconf)
        {
            if (currentPlanet.Personnalview.Ecolo > currentPlanet.AllLeadersview[ld.number].Ecolo)
            { currentPlanet.AllLeadersview[ld.number].Ecolo += UnityEngine.Random.Range(mybonus1, mybonus2); }
            else if (currentPlanet.Personnalview.Ecolo < currentPlanet.AllLeadersview[ld.number].Ecolo)
            { currentPlanet.AllLeadersview[ld.number].Ecolo -= UnityEngine.Random.Range(mybonus1, mybonus2); }
            if (currentPlanet.Personnalview.Secu > currentPlanet.AllLeadersview[ld.number].Secu)
            { currentPlanet.AllLeadersview[ld.number].Secu += UnityEngine.Random.Range(mybonus1, mybonus2); }
            else if (currentPlanet.Personnalview.Secu < currentPlanet.AllLeadersview[ld.number].Secu)
            { currentPlanet.AllLeadersview[ld.number].Secu -= UnityEngine.Random.Range(mybonus1, mybonus2); }
            if (currentPlanet.Personnalview.Economie > currentPlanet.AllLeadersview[ld.number].Economie)
            { currentPlanet.AllLeadersview[ld.number].Economie += UnityEngine.Random.Range(mybonus1, mybonus2); }
            else if (currentPlanet.Personnalview.Economie < currentPlanet.AllLeadersview[ld.number].Economie)
            { currentPlanet.AllLeadersview[ld.number].Economie -= UnityEngine.Random.Range(mybonus1, mybonus2); }
            if (currentPlanet.Personnalview.Techno > currentPlanet.AllLeadersview[ld.number].Techno)
            { currentPlanet.AllLeadersview[ld.number].Techno += UnityEngine.Random.Range(mybonus1, mybonus2); }
            else if (currentPlanet.Personnalview.Techno < currentPlanet.AllLeadersview[ld.number].Techno)
            { currentPlanet.AllLeadersview[ld.number].Techno -= UnityEngine.Random.Range(mybonus1, mybonus2); }
            if (currentPlanet.Personnalview.Religion > currentPlanet.AllLeadersview[ld.number].Religion)
            { currentPlanet.AllLeadersview[ld.number].Religion += UnityEngine.Random.Range(mybonus1, mybonus2); }
            else if (currentPlanet.Personnalview.Religion < currentPlanet.AllLeadersview[ld.number].Religion)
            { currentPlanet.AllLeadersview[ld.number].Religion -= UnityEngine.Random.Range(mybonus1, mybonus2); }
        }
        // cancelnextconf cancels this one conference only.
        cancelnextconf = false;
        // One chance in six to draw a situation card for this player here; every conference then
        // costs 200 tune, cancelled or not.
        if (UnityEngine.Random.Range(0,6) == 0) { FindObjectOfType<SituationCardManager>().SpitAcardIA(this, currentPlanet); }
        tune -= 200;
    }
}
/// <summary>
/// Serialized form of a player's state; the attribute names are the short keys written to the save.
/// </summary>
public class PlayerData
{
    [XmlAttribute("cpi")] public int currentPlanetint;
    /// <summary>
    /// Each player starts with 100000 tune.
    /// </summary>
    [XmlAttribute("tune")] public int tune = 100000;
    [XmlArray] [XmlArrayItem("lockedplanetes")] public List<int> lockedplanetes = new List<int>();
    [XmlAttribute("inf")] public int infamie;
    [XmlAttribute("nts")] public bool nextravelshort;
    [XmlAttribute("dnl")] public bool doublenextlevee;
    [XmlAttribute("ncf")] public bool nextcomfree;
    [XmlAttribute("comreduc")] public bool comreduc;
    [XmlAttribute("reducinfamie")] public bool reducinfamie;
    [XmlAttribute("daydefended")] public int daydefended;
    [XmlAttribute("geopol")] public int geopol;
    [XmlAttribute("diplomate")] public int diplomate;
    [XmlAttribute("analyst")] public int analyst;
    [XmlAttribute("ia")] public bool ia;
    /// <summary>
    /// Days a computer player stays idle after a move.
    /// </summary>
    [XmlAttribute("dayblock")] public int dayblock;
    [XmlAttribute("crewreb")] public bool crewreb;
    [XmlAttribute("hyperdrive")] public bool hyperdrive;
    [XmlAttribute("cnc")] public bool cancelnextconf;
    [XmlArrayItem("situationscards")] public List<int> situations = new List<int>();
    [XmlArrayItem("situationscardskey")] public List<int> situationskeynb = new List<int>();
    /// <summary>
    /// Strategy weight from 0 to 2, drawn in StartPlayer.
    /// </summary>
    [XmlAttribute("iaint")] public int iaint;
    [XmlAttribute("kmp")] public int kmp;
    /// <summary>
    /// Count of consecutive conferences on one planet; reset to 0 on every DoStuff move.
    /// </summary>
    [XmlAttribute("nbconfll")] public int nbconfll;
}
