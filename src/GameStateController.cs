using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game in the Main scene: the six players, the days, the scores and the end.
/// </summary>
public class GameStateController : MonoBehaviour
{
    public static GameStateController Instance;

    public Map map;
    public GameSaveLoad gsl;
    /// <summary>
    /// The six leaders, index = number.
    /// </summary>
    public List<Leader> leaders;
    /// <summary>
    /// One player per leader, in leader-number order; the chosen leader's is the human.
    /// </summary>
    public List<Player> AllPlayers;
    public List<Player> IAPlayers = new List<Player>();
    public Player perso;
    /// <summary>
    /// Margin a leader needs to lead a planet, by the planet's race lvl.
    /// </summary>
    public List<int> ValuesPla;
    /// <summary>
    /// Every player with the number of planets it leads, most first.
    /// </summary>
    public List<KeyValuePair<Player, float>> list = new List<KeyValuePair<Player, float>>();
    /// <summary>
    /// Per planet, every player with its distance to the planet's stance, smallest first.
    /// </summary>
    public Dictionary<Planete, IOrderedEnumerable<KeyValuePair<Player, int>>> Score = new Dictionary<Planete, IOrderedEnumerable<KeyValuePair<Player, int>>>();
    //The game being played: planets' and players' pd sit in its lists, so saving it saves everything
    public Datas alldatas = new Datas();

    public GameObject Fastinfo;
    public GameObject endpanel;
    public GameObject tuto;
    public Image clickblock;
    public Image imglogo;
    public TextMeshProUGUI daytxt;
    public TextMeshProUGUI tunetxt;
    public TextMeshProUGUI analysttxt;
    public TextMeshProUGUI geopoltxt;
    public TextMeshProUGUI diplomatetxt;
    public bool putpart = true;

    public int Timeingame { get { return alldatas.TimeinGame; } set { alldatas.TimeinGame = value; } }
    public int dayblockgeopol { get { return alldatas.dayblockgeopol; } set { alldatas.dayblockgeopol = value; } }
    public int dayblockanalyst { get { return alldatas.dayblockanalyst; } set { alldatas.dayblockanalyst = value; } }
    public int dayblockdiplomate { get { return alldatas.dayblockdiplomate; } set { alldatas.dayblockdiplomate = value; } }
    public int dayblockbp { get { return alldatas.dayblockdbp; } set { alldatas.dayblockdbp = value; } }
    public int lasthitonplayer { get { return alldatas.lasthitonplayer; } set { alldatas.lasthitonplayer = value; } }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Runs after every Awake, so the other managers are ready. PassParam brings the chosen leader,
    /// or a save name to resume the saved game.
    /// </summary>
    void Start()
    {
        // The campaign has its own music, after the menu's track 0.
        AudioManager.instance.changeClip(1);
        PassParam pp = FindObjectOfType<PassParam>();
        bool load = !string.IsNullOrEmpty(pp.namesave);
        if (load)
        {
            gsl.Load();
        }
        else
        {
            alldatas.chosencarac = pp.topass;
        }
        for (int i = 0; i < AllPlayers.Count; i++)
        {
            AllPlayers[i].ld = leaders[i];
            if (load)
            {
                AllPlayers[i].pd = alldatas.PlayerDatas[i];
            }
            else
            {
                alldatas.PlayerDatas.Add(AllPlayers[i].pd);
            }
            AllPlayers[i].ia = i != alldatas.chosencarac;
            if (AllPlayers[i].ia)
            {
                IAPlayers.Add(AllPlayers[i]);
            }
        }
        perso = AllPlayers[alldatas.chosencarac];
        imglogo.sprite = perso.ld.logoactif;
        if (load)
        {
            for (int i = 0; i < map.planetes.Count; i++)
            {
                map.planetes[i].pd = alldatas.PlaneteDatas[i];
            }
            // Setting the same planet again marks it and its sector on the map.
            perso.currentPlanetint = perso.currentPlanetint;
        }
        else
        {
            foreach (Planete pla in map.planetes)
            {
                pla.Init();
                alldatas.PlaneteDatas.Add(pla.pd);
            }
            foreach (Player p in AllPlayers)
            {
                p.BeginGame();
            }
            MetaDatas.instance.gamestarted++;
        }
        // 0 gives the human its own colour. StartPlayer draws the personalities; a resumed game
        // keeps the ones read from the save.
        List<int> iaints = AllPlayers.Select(p => p.pd.iaint).ToList();
        perso.StartPlayer(0);
        for (int i = 0; i < IAPlayers.Count; i++)
        {
            IAPlayers[i].StartPlayer(i + 1);
        }
        for (int i = 0; load && i < AllPlayers.Count; i++)
        {
            AllPlayers[i].pd.iaint = iaints[i];
        }
        PutPer();
        if (!load && PlayerPrefs.GetInt("DoTuto", 1) == 1)
        {
            Instantiate(tuto);
        }
    }

    public int CompLeaderStats(LeaderStats a, LeaderStats b)
    {
        return Mathf.Abs(a.Religion - b.Religion) + Mathf.Abs(a.Techno - b.Techno) + Mathf.Abs(a.Secu - b.Secu) + Mathf.Abs(a.Ecolo - b.Ecolo) + Mathf.Abs(a.Economie - b.Economie);
    }

    /// <summary>
    /// Clamped to -10..10 on each axis by the LeaderStats constructor.
    /// </summary>
    public LeaderStats SumStats(LeaderStats a, LeaderStats b)
    {
        return new LeaderStats(new List<int> { a.Religion + b.Religion, a.Techno + b.Techno, a.Secu + b.Secu, a.Ecolo + b.Ecolo, a.Economie + b.Economie });
    }

    public LeaderStats MinusStats(LeaderStats a)
    {
        return new LeaderStats(new List<int> { -a.Religion, -a.Techno, -a.Secu, -a.Ecolo, -a.Economie });
    }

    /// <summary>
    /// Recomputes Score and list, then the top bar. A planet is led by its first player when no
    /// one ties it and its distance is at most the planet's own range minus ValuesPla for its race.
    /// </summary>
    public void PutPer()
    {
        Score = new Dictionary<Planete, IOrderedEnumerable<KeyValuePair<Player, int>>>();
        Dictionary<Player, float> led = AllPlayers.ToDictionary(p => p, p => 0f);
        foreach (Planete pla in map.planetes)
        {
            // Deferred: distances are worked out on each read, so a view refreshed before the next
            // PutPer (the ranking after a conference) shows the stats as they are.
            Score[pla] = AllPlayers.Select(p => new KeyValuePair<Player, int>(p, CompLeaderStats(pla.AllLeadersview[p.ld.number], pla.Personnalview))).OrderBy(p => p.Value);
            int first = Score[pla].First().Value;
            if (Score[pla].Count(p => p.Value == first) == 1 && first <= CompLeaderStats(pla.Personnalview, new LeaderStats(pla.race.LeaderStatsinit)) - ValuesPla[pla.race.lvl])
            {
                led[Score[pla].First().Key]++;
            }
        }
        // OrderBy keeps leader order between players leading as many planets.
        list = AllPlayers.Select(p => new KeyValuePair<Player, float>(p, led[p])).OrderBy(p => -p.Value).ToList();
        daytxt.text = "J-" + Timeingame;
        UpdateTune();
        UpdateButtons();
    }

    /// <summary>
    /// One day for everyone. While the human's dayblock is above 0 the next day follows by itself
    /// a frame later, behind clickblock; on the last day the game ends.
    /// </summary>
    public void TimePasses()
    {
        Timeingame--;
        dayblockgeopol--;
        dayblockanalyst--;
        dayblockdiplomate--;
        dayblockbp--;
        lasthitonplayer++;
        foreach (Planete pla in map.planetes)
        {
            pla.pd.dayconfblock--;
            pla.pd.daypubblock--;
            pla.pd.dayleveeblock--;
        }
        foreach (Player p in AllPlayers)
        {
            p.TimePasses();
        }
        foreach (Player p in IAPlayers)
        {
            p.DoStuff();
        }
        // The event cards' day: 95, 75, 55, 35 and 15.
        if (Timeingame % 20 == 15)
        {
            EventCardManager.instance.SpitAcard();
        }
        PutPer();
        if (Timeingame == 0)
        {
            EndGame();
        }
        else if (perso.dayblock > 0)
        {
            StartCoroutine(NextDay());
        }
        clickblock.gameObject.SetActive(Timeingame != 0 && perso.dayblock > 0);
    }

    IEnumerator NextDay()
    {
        yield return null;
        TimePasses();
    }

    /// <summary>
    /// The human wins when it leads the most planets (first of list). The save is deleted, since
    /// no time is left.
    /// </summary>
    void EndGame()
    {
        bool win = list[0].Key == perso;
        MetaDatas.instance.gamefinished++;
        int nb = (int)list.First(p => p.Key == perso).Value;
        if (nb > MetaDatas.instance.maxplanete)
        {
            MetaDatas.instance.maxplanete = nb;
        }
        if (win)
        {
            MetaDatas.instance.gamewon++;
            List<bool> mylist = new List<bool>(MetaDatas.instance.LeaderWins);
            mylist[perso.ld.number] = true;
            MetaDatas.instance.LeaderWins = mylist;
        }
        gsl.Save();
        Instantiate(endpanel, FindObjectOfType<Canvas>().transform).GetComponent<EndPanel>().Put(list[0].Key.ld, list, win);
    }

    /// <summary>
    /// Instantiates the quick info panel (its name is then "Fastinfo(Clone)") with that text; its
    /// button closes it.
    /// </summary>
    public void ShowPanel(string text)
    {
        GameObject fi = Instantiate(Fastinfo, FindObjectOfType<Canvas>().transform);
        fi.GetComponentInChildren<TextMeshProUGUI>().text = text;
        fi.GetComponent<Button>().onClick.AddListener(() => Destroy(fi));
    }

    /// <summary>
    /// Player.tune calls this before it stores the new value, so the text is written a frame later.
    /// </summary>
    public void UpdateTune()
    {
        StartCoroutine(WriteTune());
    }

    IEnumerator WriteTune()
    {
        yield return null;
        tunetxt.text = perso.tune.ToString();
    }

    /// <summary>
    /// The human's advisor counters; they go below 0 once spent, which shows as 0.
    /// </summary>
    public void UpdateButtons()
    {
        analysttxt.text = Mathf.Max(0, perso.analyst).ToString();
        geopoltxt.text = Mathf.Max(0, perso.geopol).ToString();
        diplomatetxt.text = Mathf.Max(0, perso.diplomate).ToString();
    }
}
