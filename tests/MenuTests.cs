/*
 * Each test builds a Harness on a fresh temporary data folder and drives the Menu scene with the
 * console's typed commands ("click", "wait", "set"). It then checks the printed screen or the live
 * singletons: AudioManager, GameStateController, LocalizationManager and PlayerPrefs. To test what
 * is kept, a test calls Restart on the same folder and must skip the intro again, because Restart
 * resets the engine and loads the Menu anew. The last three tests call LocalizationManager
 * directly to check the rules the menu's texts rest on.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The Menu scene's jobs (1-8), played through the scene the host builds with the typed commands,
/// then the localisation rules they rest on.
/// </summary>
public class MenuTests
{
    [Fact]
    public void SkipEndsTheIntroAndTheMenuShows()
    {
        using var h = new Harness();
        // Ten seconds of waiting leave the intro on screen: the main menu buttons appear only
        // after Skip is clicked.
        h.Wait(10);
        Assert.DoesNotContain("[NewGame]", h.Screen());
        h.Run("click Skip", "wait 2");
        Assert.Contains("[NewGame] New game\n[Options] Options\n[Achievements] Achievements\n[Quit] Quit", h.Screen());
        // The menu plays the first track of GameData.Musics, compared by clip name.
        Assert.Equal(GameData.Musics[0], AudioManager.instance.musicSource.clip.name);
    }

    [Fact]
    public void LeaderDetailSwitchesAndChooseLoadsMainWithThatLeader()
    {
        using var h = new Harness();
        h.SkipIntro();
        h.Run("click NewGame", "wait 1");
        Assert.Contains("[Leader0] Elena Marsh\n[Leader1] Grok Zarthul", h.Screen());
        h.Run("click Leader0", "wait 1");
        Assert.Contains("Elena Marsh\nTerrans\nTerran admiral and reformer.\n+15000 credits.\n[Choose]", h.Screen());
        // Clicking a second leader replaces the detail panel while the list of leaders stays, so
        // Leader0 is still listed.
        h.Run("click Leader4", "wait 2");
        Assert.Contains("Vex Orrin\nVexari\nVexari magnate with deep pockets.\nFree analyst for 5 days.\n[Choose]", h.Screen());
        Assert.Contains("[Leader0] Elena Marsh", h.Screen());
        h.Run("click Choose", "wait 2");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        // The chosen leader's number, 4 here, must reach the human player created in Main.
        Assert.Equal(4, GameStateController.Instance.perso.ld.number);
    }

    [Fact]
    public void ContinueShowsOnlyWithASaveAndResumesIt()
    {
        using var h = new Harness();
        h.SkipIntro();
        // With no save in the new folder, Continue is not on screen and the click command prints
        // this message.
        Assert.StartsWith("no such object on screen", h.Run("click Continue"));
        h.Run("click Options", "click Tutorial", "click Close"); // no saving during the tutorial
        h.StartGame(2);
        // One EndTurn takes the counter from J-100 to J-99, so seeing J-99 after Continue shows
        // the save was read rather than a new game started.
        h.Run("click EndTurn", "wait 3", "click Menu", "click SaveAndQuit", "wait 2");
        h.Restart();
        h.SkipIntro();
        h.Run("click Continue", "wait 2");
        Assert.Contains("J-99", h.Screen());
        Assert.Equal(2, GameStateController.Instance.perso.ld.number);
    }

    [Fact]
    public void OptionsChangeTheSoundAtOnceAndAreKept()
    {
        using var h = new Harness();
        h.SkipIntro();
        AudioManager audio = AudioManager.instance;
        // The volume is read from the AudioSource right after each command, so the change has to
        // apply before the menu is closed.
        h.Run("click Options", "set MusicVolume 0.3"); // each change is heard before the next one
        Assert.Equal(0.3f, audio.musicSource.volume);
        h.Run("click Music");
        Assert.False(audio.musicSource.enabled);
        h.Run("set EffectsVolume 0.6");
        Assert.Equal(0.6f, audio.efxSource.volume);
        h.Run("click Effects");
        Assert.False(audio.efxSource.enabled);
        h.Run("click Tutorial");
        // Restart keeps the folder and with it PlayerPrefs, so the options must come back with
        // both sounds off, both volumes kept and the tutorial off.
        h.Restart();
        h.SkipIntro();
        h.Run("click Options");
        Assert.Contains("[Music] (off) Music\n[MusicVolume] = 0.3\n[Effects] (off) Sound effects\n[EffectsVolume] = 0.6\n[Tutorial] (off) Tutorial", h.Screen());
    }

    [Fact]
    public void DifficultySetsItsLabelAndIsKept()
    {
        using var h = new Harness();
        h.SkipIntro();
        h.Run("click Options", "click Hard");
        // The line after the three buttons repeats the chosen difficulty's label, and PlayerPrefs
        // "dif" holds 2 for Hard.
        Assert.Contains("[Easy] (off) Easy\n[Medium] (off) Medium\n[Hard] (on) Hard\nHard", h.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("dif"));
        h.Restart();
        h.SkipIntro();
        h.Run("click Options");
        Assert.Contains("[Hard] (on) Hard\nHard", h.Screen());
    }

    [Theory]
    [InlineData("Easy", false)]
    [InlineData("Hard", true)]
    public void OnlyAboveEasyDoTheComputerPlayersTrickTheLeadingHuman(string difficulty, bool tricks)
    {
        using var h = new Harness();
        // A fixed seed makes the 30 turns repeatable, so Easy reliably gives no hit and Hard at
        // least one.
        Random.InitState(5);
        h.SkipIntro();
        h.Run("click Options", "click " + difficulty, "click Tutorial", "click Close");
        h.StartGame(0);
        var gs = GameStateController.Instance;
        // Giving the human's view the planet's own stance on every planet makes the human the
        // closest leader everywhere, which the final ranking check relies on.
        foreach (Planete pla in gs.map.planetes) // the human matches every planet: it leads
            pla.AllLeadersview[0] = pla.Personnalview;
        int hits = 0;
        for (int i = 0; i < 30; i++)
        {
            // Any card a turn may show is clicked away; clicking one that is absent only prints a
            // message.
            h.Run("click EndTurn", "wait 0.3", "click EventCardPanel(Clone)", "click CardPanel(Clone)", "click Fastinfo(Clone)");
            // TimePasses adds one to lasthitonplayer each day, so a value of 0 after a turn means
            // a hit on the human landed during that turn.
            hits += gs.lasthitonplayer == 0 ? 1 : 0;
        }
        Assert.Equal(gs.perso, gs.list[0].Key);
        Assert.Equal(tricks, hits > 0);
    }

    [Fact]
    public void LanguageTranslatesAtOnceAndIsKept()
    {
        using var h = new Harness();
        // a label of the first scene enabled before the manager's Start has loaded the texts
        var label = new GameObject("Label");
        // The component and its key are added while the object is inactive, so the text is set
        // only when it is enabled.
        label.SetActive(false);
        label.AddComponent<TextMeshProUGUI>();
        label.AddComponent<LocalizedText>().key = "ui_quit";
        label.SetActive(true);
        Assert.Equal("Quit", label.GetComponent<TextMeshProUGUI>().text);
        Object.Destroy(label);
        h.SkipIntro();
        // Choosing a language retranslates the open screens at once, the difficulty buttons and
        // their label included.
        h.Run("click Options", "click Language", "click Lang_fr");
        Assert.Contains("[NewGame] Nouvelle partie", h.Screen());
        Assert.Contains("[Medium] (on) Moyen\n[Hard] (off) Difficile\nMoyen", h.Screen());
        h.Run("click Language", "click Lang_ma");
        Assert.Contains("[NewGame] 新游戏", h.Screen());
        // The Chinese table also swaps the button's TextMeshPro font for the one named "chinois".
        Assert.Equal("chinois", Commands.Find("NewGame").GetComponentInChildren<TextMeshProUGUI>().font.name);
        // The chosen language is kept in PlayerPrefs across Restart.
        h.Restart();
        h.SkipIntro();
        Assert.Contains("[NewGame] 新游戏", h.Screen());
    }

    [Fact]
    public void AchievementsListAchievedLockedAndSecretRows()
    {
        using var h = new Harness();
        // Writes metadatas.xml with only the first achievement set before Restart, so the menu
        // reads it at start-up.
        var md = new SMetaDatas(GameData.Achievements.Count);
        md.successfulach[0] = true;
        using (var w = File.CreateText(Path.Combine(h.Folder, "metadatas.xml")))
            new XmlSerializer(typeof(SMetaDatas)).Serialize(w, md);
        h.Restart();
        h.SkipIntro();
        h.Run("click Achievements");
        string s = h.Screen();
        Assert.Contains("First steps\nStart your first campaign.\nTo the end\nFinish a campaign.\nLocked", s);
        // A secret achievement not yet earned shows "?" for both its name and its text, above
        // "Locked".
        Assert.Contains("?\n?\nLocked", s);
        int secret = GameData.Achievements.Count(a => a.secret);
        // Every unearned secret row adds two "?" lines, so half the count equals the number of
        // secret achievements.
        Assert.Equal(secret, s.Split('\n').Count(l => l == "?") / 2);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        using var h = new Harness();
        h.SkipIntro();
        h.Run("click Quit");
        Assert.True(Engine.QuitRequested);
    }

    // ---- the rules these jobs rest on ----

    [Fact]
    public void AnUnknownKeySaysSoAndAnEmptyKeyGivesNothing()
    {
        using var h = new Harness();
        h.Wait(0.1f);
        // A missing key gives this fixed message with the key appended, while an empty key gives
        // an empty string.
        Assert.Equal("Localized text not found nokey", LocalizationManager.instance.GetLocalizedValue("nokey"));
        Assert.Equal("", LocalizationManager.instance.GetLocalizedValue(""));
    }

    [Fact]
    public void ChineseTextTakesTheChineseFontAndOtherTextTheNormalOne()
    {
        using var h = new Harness();
        h.Wait(0.1f);
        var lm = LocalizationManager.instance;
        var tmp = new GameObject("T").AddComponent<TextMeshProUGUI>();
        // The overload that takes a TextMeshProUGUI also sets its font: lm.chinois after the "_ma"
        // table is loaded, lm.normal after "_en".
        lm.LoadLocalizedText("localizedText_ma");
        lm.GetLocalizedValue("ui_quit", tmp);
        Assert.Same(lm.chinois, tmp.font);
        lm.LoadLocalizedText("localizedText_en");
        lm.GetLocalizedValue("ui_quit", tmp);
        Assert.Same(lm.normal, tmp.font);
    }

    [Fact]
    public void TheFirstLanguageComesFromTheSystemLanguage()
    {
        // CurrentUICulture is shared by the whole process, so it is saved here and restored in
        // finally; otherwise later tests would start in French.
        var culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            using var h = new Harness();
            h.SkipIntro();
            // The new folder has no "Lang" key yet, so the first start derives "fr" from the fr-FR
            // culture and stores it.
            Assert.Equal("fr", PlayerPrefs.GetString("Lang"));
            Assert.Contains("[NewGame] Nouvelle partie", h.Screen());
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
