using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Lifetime statistics and achievements, kept across scenes and saved as XML. Every statistic set
/// here grants the achievements it reaches, then saves.
/// </summary>
public class MetaDatas : MonoBehaviour
{
    public static MetaDatas instance;

    public List<Achievment> achievs;

    private SMetaDatas smd;

    public int mintune { get { return smd.mintune; } set { smd.mintune = value; Check(); } }
    public int maxtune { get { return smd.maxtune; } set { smd.maxtune = value; Check(); } }
    public int gamestarted { get { return smd.gamestarted; } set { smd.gamestarted = value; Check(); } }
    public int gamefinished { get { return smd.gamefinished; } set { smd.gamefinished = value; Check(); } }
    public int gamewon { get { return smd.gamewon; } set { smd.gamewon = value; Check(); } }
    public int maxplanete { get { return smd.maxplanete; } set { smd.maxplanete = value; Check(); } }
    public int coupsbassubis { get { return smd.coupsbassubis; } set { smd.coupsbassubis = value; Check(); } }
    public int coupsbasesquive { get { return smd.coupsbasesquive; } set { smd.coupsbasesquive = value; Check(); } }
    public int coupsbasrate { get { return smd.coupsbasrate; } set { smd.coupsbasrate = value; Check(); } }
    public int coupsbasreussi { get { return smd.coupsbasreussi; } set { smd.coupsbasreussi = value; Check(); } }
    public int dayinjail { get { return smd.dayinjail; } set { smd.dayinjail = value; Check(); } }
    /// <summary>
    /// Lists are only seen changing when a new list is assigned, so callers copy, change and
    /// assign back.
    /// </summary>
    public List<bool> usedcons { get { return smd.usedcons; } set { smd.usedcons = value; Check(); } }
    public List<bool> PlanetVisited { get { return smd.PlanetVisited; } set { smd.PlanetVisited = value; Check(); } }
    public List<bool> SectorVisited { get { return smd.SectorVisited; } set { smd.SectorVisited = value; Check(); } }
    public List<bool> LeaderWins { get { return smd.LeaderWins; } set { smd.LeaderWins = value; Check(); } }
    public List<bool> coupsbasfait { get { return smd.coupsbasfait; } set { smd.coupsbasfait = value; Check(); } }
    /// <summary>
    /// Indexed like achievs.
    /// </summary>
    public List<bool> successfulach { get { return smd.successfulach; } }

    private string path { get { return Application.persistentDataPath + "/metadatas.xml"; } }

    void Awake()
    {
        // The first instance is kept across scenes; one coming with a later scene goes away.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Load();
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    void Load()
    {
        if (!File.Exists(path))
        {
            smd = new SMetaDatas(achievs.Count);
            return;
        }
        var serializer = new XmlSerializer(typeof(SMetaDatas));
        using (var stream = new StreamReader(File.Open(path, FileMode.Open)))
        {
            smd = serializer.Deserialize(stream) as SMetaDatas;
        }
    }

    void Save()
    {
        var serializer = new XmlSerializer(typeof(SMetaDatas));
        using (var stream = new StreamWriter(File.Open(path, FileMode.Create)))
        {
            serializer.Serialize(stream, smd);
        }
    }

    /// <summary>
    /// Marks one achievement as reached and saves.
    /// </summary>
    public void SA(Achievment a)
    {
        smd.successfulach[achievs.IndexOf(a)] = true;
        Save();
    }

    public void LogConf()
    {
        FB.LogAppEvent("conference");
    }

    void Check()
    {
        for (int i = 0; i < achievs.Count; i++)
        {
            if (!smd.successfulach[i] && Reached(achievs[i]))
            {
                smd.successfulach[i] = true;
            }
        }
        Save();
    }

    /// <summary>
    /// The flag names the statistic; usableint is its threshold, or the index for the per-leader,
    /// per-trick and per-sector lists. threesits is granted by SituationCardManager and hundredper by
    /// AchievmentPanel.
    /// </summary>
    bool Reached(Achievment a)
    {
        int n = a.usableint;
        return (a.leaderfinish && smd.LeaderWins[n])
            || (a.allleaderefinished && !smd.LeaderWins.Contains(false))
            || (a.coupbasfait && smd.coupsbasfait[n])
            || (a.coupbassubit && smd.coupsbassubis >= n)
            || (a.coupbasreussi && smd.coupsbasreussi >= n)
            || (a.coupbasesquive && smd.coupsbasesquive >= n)
            || (a.coupbasec && smd.coupsbasrate >= n)
            || (a.planetevisited && smd.PlanetVisited.FindAll(p => p).Count >= n)
            || (a.planetevisitedsector && smd.SectorVisited[n])
            || (a.gameplayed && smd.gamestarted >= n)
            || (a.gamefinished && smd.gamefinished >= n)
            || (a.gamewon && smd.gamewon >= n)
            || (a.lessmoney && smd.mintune <= n)
            || (a.moremoney && smd.maxtune >= n)
            || (a.prisonday && smd.dayinjail >= n)
            || (a.maxplanete && smd.maxplanete >= n)
            || (a.fourcons && smd.usedcons.FindAll(p => p).Count >= n);
    }
}
