using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>A sector as written in the data file.</summary>
public class SectorData
{
    public string name;
    public string key;
    public int number;
    public List<int> Planetes = new List<int>();
    public List<int> neighbors = new List<int>();
}

/// <summary>A planet as written in the data file (race and type by name).</summary>
public class PlaneteRecord
{
    public string name;
    public int number;
    public string race;
    public string type;
    public int sector;
}

/// <summary>
/// Reads Resources/gamedata into the ScriptableObject assets the editor would hold.
/// </summary>
public static class GameData
{
    public static List<Race> Races;
    public static List<PlaneteType> Types;
    public static List<Leader> Leaders;
    public static List<ConfCard> ConfCards;
    public static List<SitCard> SitCards;
    public static List<EventCard> EventCards;
    public static List<Achievment> Achievements;
    public static List<int> ValuesPla;
    public static List<string> Musics;
    public static List<AudioClip> SoundEffects;
    public static List<SectorData> Sectors;
    public static List<PlaneteRecord> Planetes;

    class RaceData { public string name, desckey, sprite; public List<int> LeaderStats, LeaderStatsinit; public int lvl; }
    class TypeData { public string name, desckey; }
    class LeaderData
    {
        public string name, desckey, race; public int StartTune, number, startsit;
        public List<float> Menuborders, Mainborders;
    }
    class ConfData { public string name, TxtKey; public List<int> LeaderStats; }
    class SitData { public string name, TxtKey, TitleKey, explkey; public situationtypes type; public int value; }
    class EventData { public string name, TxtKey, TitleKey, explkey; public eventtypes type; public int impactedjauge; }
    class AchData { public string name, TxtKey, TitleKey, flag; public bool secret; public int usableint; }
    class FileData
    {
        public List<RaceData> races; public List<TypeData> planetetypes; public List<LeaderData> leaders;
        public List<SectorData> sectors; public List<PlaneteRecord> planetes; public List<int> ValuesPla;
        public List<ConfData> confcards; public List<SitData> sitcards; public List<EventData> eventcards;
        public List<AchData> achievements; public List<string> musics, soundeffects;
    }

    static T New<T>(string name) where T : ScriptableObject
    {
        var o = ScriptableObject.CreateInstance<T>();
        o.name = name;
        return o;
    }

    /// <summary>Loads the data once; later calls do nothing.</summary>
    public static void Load()
    {
        if (Races != null)
            return;
        var opt = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };
        opt.Converters.Add(new JsonStringEnumConverter());
        var d = JsonSerializer.Deserialize<FileData>(Resources.Load<TextAsset>("gamedata").text, opt);

        var races = d.races.Select(r =>
        {
            var o = New<Race>(r.name);
            o.desckey = r.desckey; o.LeaderStats = r.LeaderStats; o.LeaderStatsinit = r.LeaderStatsinit;
            o.lvl = r.lvl; o.sprite = r.sprite;
            return o;
        }).ToList();
        Types = d.planetetypes.Select(t =>
        {
            var o = New<PlaneteType>(t.name);
            o.desckey = t.desckey; o.nsprite = Engine.BlankSprite(t.name);
            return o;
        }).ToList();
        Leaders = d.leaders.OrderBy(l => l.number).Select(l =>
        {
            var o = New<Leader>(l.name);
            o.desckey = l.desckey; o.StartTune = l.StartTune; o.number = l.number; o.startsit = l.startsit;
            o.race = races.First(r => r.name == l.race);
            o.Menuborders = l.Menuborders; o.Mainborders = l.Mainborders;
            o.sprite = Engine.BlankSprite(l.name);
            o.back = Engine.BlankSprite(l.name + "_back");
            o.logoactif = Engine.BlankSprite(l.name + "_logoactif");
            o.logopassif = Engine.BlankSprite(l.name + "_logopassif");
            return o;
        }).ToList();
        ConfCards = d.confcards.Select(c =>
        {
            var o = New<ConfCard>(c.name);
            o.TxtKey = c.TxtKey; o.LeaderStats = c.LeaderStats;
            return o;
        }).ToList();
        SitCards = d.sitcards.Select(c =>
        {
            var o = New<SitCard>(c.name);
            o.TxtKey = c.TxtKey; o.TitleKey = c.TitleKey; o.explkey = c.explkey; o.type = c.type; o.value = c.value;
            o.sp = Engine.BlankSprite(c.name);
            return o;
        }).ToList();
        EventCards = d.eventcards.Select(c =>
        {
            var o = New<EventCard>(c.name);
            o.TxtKey = c.TxtKey; o.TitleKey = c.TitleKey; o.explkey = c.explkey; o.type = c.type;
            o.impactedjauge = c.impactedjauge; o.sp = Engine.BlankSprite(c.name);
            return o;
        }).ToList();
        Achievements = d.achievements.Select(a =>
        {
            var o = New<Achievment>(a.name);
            o.TxtKey = a.TxtKey; o.TitleKey = a.TitleKey; o.secret = a.secret; o.usableint = a.usableint;
            o.sp = Engine.BlankSprite(a.name);
            if (!string.IsNullOrEmpty(a.flag))
                typeof(Achievment).GetField(a.flag).SetValue(o, true);
            return o;
        }).ToList();
        ValuesPla = d.ValuesPla;
        Musics = d.musics;
        SoundEffects = d.soundeffects.Select(s => Resources.Load<AudioClip>(s)).ToList();
        Sectors = d.sectors;
        Planetes = d.planetes;
        Races = races;
    }
}
