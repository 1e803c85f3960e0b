/*
 * These tests play games through the Harness. NewGame switches the tutorial off and opens Main
 * with a chosen leader, EndTurns clicks EndTurn the given number of times, and Conference plays a
 * six-question press conference. The tests on rules set fields of GameStateController.Instance,
 * the player or a planet directly to force one case. They then call TimePasses,
 * SituationCardManager.Resolve or the EventCardManager queries and read the result. Saving is
 * checked by comparing a JSON image of the data taken before Save, or before SaveAndQuit and
 * Continue, with one taken after. Random.InitState fixes the draws wherever a test depends on
 * which card or AI move comes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 20-23, 25 and 26 (turns, AI players, events, end of game, saving, achievements, sound),
/// played through the scenes the host builds with the typed commands, then the rules they rest on.
/// </summary>
public class TurnTests
{
    /// <summary>
    /// Leader names in leader-number order; the end screen is checked against Names[ld.number].
    /// </summary>
    static readonly string[] Names = { "Elena Marsh", "Grok Zarthul", "Ilyra Sol", "Borr Kaggath", "Vex Orrin", "Sssa Thirr" };

    /// <summary>
    /// Instance is read on every use, so Gs follows the controller of whichever game is currently
    /// loaded, including after Restart and Continue.
    /// </summary>
    static GameStateController Gs => GameStateController.Instance;

    /// <summary>A new game with that leader, the tutorial switched off in the options first.</summary>
    static Harness NewGame(int leader = 0)
    {
        var h = new Harness();
        h.SkipIntro();
        // With the tutorial off these games can be saved, which a tutorial game refuses.
        h.Run("click Options", "click Tutorial", "click Close");
        h.StartGame(leader);
        return h;
    }

    static void EndTurns(Harness h, int n)
    {
        // Each click passes one day; the 0.3 seconds of engine time come after every click, before
        // the next one.
        for (int i = 0; i < n; i++)
            h.Run("click EndTurn", "wait 0.3");
    }

    /// <summary>Six answers to the press conference on the human's planet (its view open).</summary>
    static void Conference(Harness h)
    {
        h.Run("click Conference", "wait 2");
        // Answers Oui to the first, third and fifth questions and Non to the others.
        for (int i = 0; i < 6; i++)
            h.Run(i % 2 == 0 ? "click Oui" : "click Non", "wait 1.5");
        h.Wait(2);
    }

    static string SavePath(Harness h) => Path.Combine(h.Folder, "xmlsave.xml");

    // ---- one test a job ----

    [Fact]
    public void EndTurnPassesADayAndEveryAiPlayerCampaignsTravelsOrRaisesFunds()
    {
        using var h = NewGame();
        List<Player> ais = Gs.IAPlayers;
        // With only 1000 credits this AI raises funds: 1000 + 5000 = 6000, so any campaign (200)
        // or trip would show in the total.
        ais[0].pd.tune = 1000;
        var tunes = ais.Select(p => p.tune).ToList();
        h.Run("click EndTurn", "wait 1");
        Assert.Contains("Days left\nJ-99", h.Screen());
        Assert.Equal(6000, ais[0].tune); // broke: raises funds and does nothing else
        for (int i = 1; i < ais.Count; i++)
            Assert.NotEqual(tunes[i], ais[i].tune); // a campaign costs 200, a trip 2000 a day
        // Four more turns reach day 95, when the first event card appears, and it is clicked away
        // before play goes on.
        EndTurns(h, 4);
        h.Run("click EventCardPanel(Clone)");
        EndTurns(h, 3);
        Assert.Contains("J-92", h.Screen());
        // By J-92 every AI player's pd.kmp must be above zero.
        Assert.All(ais, p => Assert.True(p.pd.kmp > 0)); // after three conferences at most, each travels
    }

    [Fact]
    public void AnEventCardComesEveryTwentyDaysAndASituationCardAfterAConference()
    {
        using var h = NewGame();
        // The seed fixes which event and situation cards are drawn.
        Random.InitState(21);
        EndTurns(h, 4);
        // Four turns reach day 96 and no event card has come yet; the fifth turn reaches day 95
        // and brings it.
        Assert.Null(Commands.Find("EventCardPanel(Clone)"));
        EndTurns(h, 1);
        string title = h.Run("show").Split('\n').First(l => l.StartsWith("[EventCardPanel(Clone)]"));
        // The card's title starts with the text of the newest news item, which is tagged event0.
        Assert.StartsWith("[EventCardPanel(Clone)] " + Gs.alldatas.touslesflux.Last().text + " ", title);
        Assert.Equal(FluxTag.event0, Gs.alldatas.touslesflux.Last().tag);
        // After dismissing the card, the test opens Planet1 in Spiral_Orion, where the conferences
        // below are held.
        h.Run("click EventCardPanel(Clone)", "click Spiral_Orion", "wait 1", "click Planet1", "wait 1");

        // Counts the situation cards drawn so far; a conference that yields a card must raise this
        // by exactly one.
        int cards = Gs.perso.SituationsKeyNb.Sum();
        // Up to 15 conferences are held until a situation card appears.
        for (int i = 0; i < 15 && Commands.Find("CardPanelSit(Clone)") == null; i++)
        {
            if (h.Run("click CardPanel(Clone)") == "") // a conference blocked on this planet
                h.Run("click EndTurn", "wait 0.5");
            Conference(h);
        }
        string sit = h.Run("show").Split('\n').First(l => l.StartsWith("[CardPanelSit(Clone)]"));
        Assert.Equal(cards + 1, Gs.perso.SituationsKeyNb.Sum());
        Flux news = Gs.alldatas.touslesflux.Last(f => f.tag == FluxTag.actu0);
        // The card's title is the actu0 news text without the "Elena Marsh : " speaker prefix that
        // the news line carries.
        Assert.StartsWith("[CardPanelSit(Clone)] " + news.text.Substring("Elena Marsh : ".Length) + " ", sit);

        h.Run("click CardPanelSit(Clone)");
        // Turns are ended until day 75, when the second event card comes. By then only one card
        // panel may be open, and the event news dates must be 95 and 75, twenty days apart.
        while (Gs.Timeingame > 75)
            EndTurns(h, 1);
        Assert.Single(Commands.Hierarchy(), g => g.name == "EventCardPanel(Clone)");
        Assert.Equal(new[] { 95, 75 }, Gs.alldatas.touslesflux.Where(f => f.tag == FluxTag.event0).Select(f => f.date));
    }

    [Fact]
    public void AWholeGameEndsAtDayZeroWithTheWinnerAndFiveStatisticsPages()
    {
        using var h = NewGame(5);
        // At most 100 rounds; the loop stops as soon as the day counter reaches 0.
        for (int i = 0; i < 100 && Gs.Timeingame > 0; i++)
            h.Run("click EndTurn", "wait 0.1", "click EventCardPanel(Clone)");
        h.Wait(1);
        string[] pages = { "Final result", "Grand electors", "Voters", "Campaign popularity", "Distance travelled" };
        // The heading names the leader ranked first in Gs.list, followed by the first statistics
        // page.
        Assert.Contains("New chancellor: /  / " + Names[Gs.list[0].Key.ld.number] + "\n" + pages[0], h.Screen());
        // From page 0, NextStat shows pages 1 to 4 and then wraps to page 0 (k % 5); PreviousStat
        // then wraps back to the last page.
        for (int k = 1; k <= 5; k++)
            Assert.Contains(pages[k % 5] + "\n", h.Run("click NextStat", "show"));
        Assert.Contains(pages[4] + "\n", h.Run("click PreviousStat", "show"));
        // gamefinished is 1 after this single finished game in the fresh folder.
        Assert.Equal(1, MetaDatas.instance.gamefinished);
        h.Run("click BackToMenu", "wait 1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SaveAndQuitThenContinueGivesTheGameBackButNotDuringTheTutorial()
    {
        using var h = new Harness();
        // A fresh Harness keeps the tutorial on, and StartGame skips the intro itself.
        h.StartGame(0); // the tutorial is on by default
        h.Run("click Menu#2", "click SaveAndQuit", "wait 2"); // the tutorial step's copy of the menu
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.False(File.Exists(SavePath(h)));
        h.Run("click Quit", "wait 2"); // leaves without saving
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(File.Exists(SavePath(h)));

        h.SkipIntro();
        h.Run("click Options", "click Tutorial", "click Close");
        h.StartGame(0);
        // Travels to Planet2 of Nebula_Cygnus and dismisses the travel video, so the saved game
        // has a changed current planet.
        h.Run("click Nebula_Cygnus", "wait 1", "click Planet2", "wait 1", "click Travel", "wait 1", "click Go", "wait 5",
            "click TravelVideo(Clone)");
        // Saves after one more day and again after three more, so the second Continue must reload
        // a game that was itself resumed.
        foreach (int days in new[] { 1, 3 })
        {
            EndTurns(h, days);
            // The snapshot taken before SaveAndQuit must equal the one taken after Restart and
            // Continue.
            string game = Seen();
            h.Run("click EventCardPanel(Clone)", "click Menu", "click SaveAndQuit", "wait 2");
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            h.Restart();
            h.SkipIntro();
            h.Run("click Continue", "wait 2");
            Assert.Equal(game, Seen());
        }
        Assert.Contains("J-92", h.Screen());
    }

    [Fact]
    public void AResumedGameKeepsTheComputerPlayersPersonalities()
    {
        using var h = NewGame();
        // A fixed personality pattern is set for all six players, the human included, and must
        // come back unchanged after save, Restart and Continue.
        int[] iaints = { 2, 0, 1, 2, 1, 0 };
        for (int i = 0; i < 6; i++)
            Gs.AllPlayers[i].pd.iaint = iaints[i];
        h.Run("click EndTurn", "wait 1", "click Menu", "click SaveAndQuit", "wait 2");
        h.Restart();
        h.SkipIntro();
        h.Run("click Continue", "wait 2");
        Assert.Equal(iaints, Gs.AllPlayers.Select(p => p.pd.iaint));
    }

    /// <summary>Day, money, the human's planet, the planets' views and the news.</summary>
    static string Seen() => string.Join("|", Gs.Timeingame, Gs.perso.tune, Gs.perso.currentPlanet.name,
        JsonSerializer.Serialize(Gs.map.planetes.Select(p => p.pd), Json), JsonSerializer.Serialize(Gs.alldatas.touslesflux, Json));

    [Fact]
    public void AchievementsEarnedInPlayAreKeptAndListedInTheMenu()
    {
        using var h = NewGame(0);
        h.Run("click EndTurn", "wait 1");
        // The first end of turn sets the first achievement in MetaDatas.
        Assert.True(MetaDatas.instance.successfulach[0]); // First steps
        Assert.DoesNotContain(true, MetaDatas.instance.usedcons); // the AI players' advisors are not the human's
        // Quits without saving the game; the achievement must still be listed after Restart.
        h.Run("click Menu", "click Quit", "wait 2");
        h.Restart();
        h.SkipIntro();
        h.Run("click Achievements", "wait 1");
        Assert.Contains("First steps\nStart your first campaign.\nTo the end\nFinish a campaign.\nLocked", h.Screen());
    }

    [Fact]
    public void MusicChangesWithTheSceneAndEffectsFollowTheOption()
    {
        using var h = new Harness();
        AudioSource efx = AudioManager.instance.efxSource, music = AudioManager.instance.musicSource;
        h.SkipIntro();
        h.Run("click NewGame", "wait 1", "click Leader0", "wait 0.3");
        // Clicking a leader plays SoundEffects[3] on efxSource.
        Assert.Equal(GameData.SoundEffects[3].name, efx.clip.name);
        Assert.True(efx.isPlaying);
        // Goes back to the menu and switches Effects and the tutorial off before starting the
        // game.
        h.Run("click Back", "wait 1", "click Options", "click Effects", "click Tutorial", "click Close");
        h.StartGame(0);
        h.Wait(1);
        Assert.Equal(GameData.Musics[1], music.clip.name);
        Assert.True(music.isPlaying);
        h.Run("click Nebula_Cygnus", "wait 1", "click Planet2", "wait 1", "click Travel", "wait 1", "click Go", "wait 0.5");
        // With Effects off, the jump's clip is still set on efxSource.
        Assert.Equal(GameData.SoundEffects[1].name, efx.clip.name); // the jump's sound, silent
        Assert.False(efx.isPlaying);
        h.Run("wait 5", "click TravelVideo(Clone)", "click Menu", "click Quit", "wait 1");
        h.SkipIntro();
        h.Wait(2);
        // Back in the menu, the music returns to Musics[0].
        Assert.Equal(GameData.Musics[0], music.clip.name);
        Assert.True(music.isPlaying);
    }

    // ---- the rules ----

    [Fact]
    public void ADayCountsEveryCounterDownAndAHumanDayblockPassesTheNextDayByItself()
    {
        using var h = NewGame();
        Player me = Gs.perso;
        // A planet no player is on, so its block counters change only through the day's countdown.
        Planete pla = Gs.map.planetes.First(p => Gs.AllPlayers.All(x => x.currentPlanetint != p.number));
        // Distinct values make each drop by one visible: 3, 2, 1 become 2, 1, 0.
        pla.pd.dayconfblock = 3; pla.pd.daypubblock = 2; pla.pd.dayleveeblock = 1;
        // Each player counter drops by one: 4, 3, 2 become 3, 2, 1, daydefended goes from 5 to 4,
        // and dayblock from 2 to 1.
        me.pd.geopol = 4; me.pd.diplomate = 3; me.pd.analyst = 2; me.pd.daydefended = 5; me.pd.dayblock = 2;
        // The day and the three game-wide dayblock counters drop by one, while lasthitonplayer
        // rises by one.
        int[] game = { Gs.Timeingame, Gs.dayblockgeopol, Gs.dayblockanalyst, Gs.dayblockdiplomate, Gs.dayblockbp, Gs.lasthitonplayer };
        Gs.TimePasses();
        Assert.Equal(new[] { game[0] - 1, game[1] - 1, game[2] - 1, game[3] - 1, game[4] - 1, game[5] + 1 },
            new[] { Gs.Timeingame, Gs.dayblockgeopol, Gs.dayblockanalyst, Gs.dayblockdiplomate, Gs.dayblockbp, Gs.lasthitonplayer });
        Assert.Equal(new[] { 2, 1, 0 }, new[] { pla.pd.dayconfblock, pla.pd.daypubblock, pla.pd.dayleveeblock });
        Assert.Equal(new[] { 3, 2, 1, 4, 1 }, new[] { me.geopol, me.diplomate, me.analyst, me.pd.daydefended, me.dayblock });
        // With dayblock still at 1 the click blocker stays shown while the next day passes on its
        // own.
        Assert.True(Gs.clickblock.gameObject.activeSelf);
        h.Wait(0.5f); // the blocked human's next day comes by itself, then it may play
        Assert.Equal(game[0] - 2, Gs.Timeingame);
        Assert.Equal(0, me.dayblock);
        Assert.False(Gs.clickblock.gameObject.activeSelf);
        // A dayblock of 0 stays at 0 on a further day.
        Gs.TimePasses();
        Assert.Equal(0, me.dayblock);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AtDayZeroTheLeaderOfMostPlanetsIsElectedAndTheSaveIsDeleted(bool humanWins)
    {
        using var h = NewGame(2);
        // An AI player is used for the losing case; the human plays leader 2.
        Player winner = humanWins ? Gs.perso : Gs.IAPlayers[3];
        foreach (Planete p in Gs.map.planetes)
            p.AllLeadersview[winner.ld.number] = p.Personnalview; // nobody nearer to any planet's stance
        // Day 1 makes a single TimePasses reach day zero, and the save is written first so its
        // deletion can be checked.
        Gs.Timeingame = 1;
        Gs.gsl.Save();
        Assert.True(File.Exists(SavePath(h)));
        Gs.TimePasses();
        h.Wait(0.5f);
        Assert.Same(winner, Gs.list[0].Key);
        // Gs.list must be ranked by descending value.
        Assert.Equal(Gs.list.Select(p => p.Value).OrderByDescending(v => v), Gs.list.Select(p => p.Value));
        Assert.Contains("New chancellor: /  / " + Names[winner.ld.number] + "\n", h.Screen());
        Assert.False(File.Exists(SavePath(h)));
        Assert.Equal(1, MetaDatas.instance.gamefinished);
        Assert.Equal(humanWins ? 1 : 0, MetaDatas.instance.gamewon);
        // LeaderWins is indexed by leader number; with the human as leader 2, only index 2 may be
        // true, and only when the human wins.
        Assert.Equal(new[] { false, false, humanWins, false, false, false }, MetaDatas.instance.LeaderWins);
    }

    [Theory]
    [InlineData(null)]
    [InlineData(eventtypes.doublepricecons)]
    [InlineData(eventtypes.reductioncons)]
    [InlineData(eventtypes.blakimpact)]
    [InlineData(eventtypes.costmove)]
    [InlineData(eventtypes.PayForjournal)]
    [InlineData(eventtypes.closedPla)]
    [InlineData(eventtypes.closedSector)]
    [InlineData(eventtypes.DisableAction)]
    [InlineData(eventtypes.DisableJauges)]
    [InlineData(eventtypes.MaxJauges)]
    [InlineData(eventtypes.MinJauges)]
    public void TheEventCardInPlayAnswersTheQueryOfItsKindOnly(eventtypes? kind)
    {
        using var h = NewGame();
        EventCardManager e = EventCardManager.instance;
        Gs.alldatas.ced.current = e.AllEvents.FindIndex(c => c.type == kind); // -1: before the first card
        // j is the planet or sector that the card's impactedjauge names; with no card in play, 0
        // is used.
        int j = kind == null ? 0 : e.AllEvents[Gs.alldatas.ced.current].impactedjauge;
        var lists = new Dictionary<eventtypes, List<int>> { [eventtypes.DisableAction] = e.DisableAction(),
            [eventtypes.DisableJauges] = e.DisableJauges(), [eventtypes.MaxJauges] = e.MaxJauges(), [eventtypes.MinJauges] = e.MinJauges() };
        var fired = new Dictionary<eventtypes, bool> { [eventtypes.doublepricecons] = e.doublepricecons(),
            [eventtypes.reductioncons] = e.reductioncons(), [eventtypes.blakimpact] = e.blakimpact(), [eventtypes.costmove] = e.costmove(),
            [eventtypes.PayForjournal] = e.PayForjournal(), [eventtypes.closedPla] = e.isclosedPla(j), [eventtypes.closedSector] = e.isclosedSector(j) };
        // A list query counts as fired when its list is not empty; exactly the card's own kind may
        // fire, and none may fire before the first card.
        foreach (var l in lists)
            fired[l.Key] = l.Value.Count > 0;
        Assert.Equal(kind == null ? new eventtypes[0] : new[] { kind.Value }, fired.Where(f => f.Value).Select(f => f.Key));
        if (kind != null && lists.ContainsKey(kind.Value))
            Assert.Equal(new[] { j }, lists[kind.Value]);
        // Closing is checked against the neighbouring number j + 1, which must not be closed.
        Assert.False(e.isclosedPla(j + 1) || e.isclosedSector(j + 1)); // that planet or sector only
    }

    [Theory]
    [InlineData(situationtypes.money)]
    [InlineData(situationtypes.infamie)]
    [InlineData(situationtypes.dayconfblock)]
    [InlineData(situationtypes.daypubblock)]
    [InlineData(situationtypes.dayleveeblock)]
    [InlineData(situationtypes.nextravelshort)]
    [InlineData(situationtypes.doublenextlevee)]
    [InlineData(situationtypes.nextcomfree)]
    [InlineData(situationtypes.comreduc)]
    [InlineData(situationtypes.reducinfamie)]
    [InlineData(situationtypes.daydefended)]
    [InlineData(situationtypes.hyperdrive)]
    [InlineData(situationtypes.cancelnextconf)]
    [InlineData(situationtypes.crewreb)]
    [InlineData(situationtypes.analyst)]
    [InlineData(situationtypes.geopol)]
    [InlineData(situationtypes.diplomate)]
    public void ASituationCardChangesWhatItsKindSays(situationtypes kind)
    {
        using var h = NewGame();
        var scm = Object.FindObjectOfType<SituationCardManager>();
        Player me = Gs.perso;
        Planete pla = me.currentPlanet;
        SitCard card = scm.AllEvents.First(c => c.type == kind);
        var (target, field) = Field(kind, me, pla);
        bool flag = field.FieldType == typeof(bool);
        // Non-bool fields start at 1 so an addition can be told from an assignment: money and
        // infamie give 1 + value, the other kinds give value, and bool fields become true.
        if (!flag)
            field.SetValue(target, 1);
        int cards = me.SituationsKeyNb.Sum();
        scm.Resolve(card, me, pla, true);
        bool adds = kind == situationtypes.money || kind == situationtypes.infamie;
        Assert.Equal(flag ? true : adds ? 1 + card.value : card.value, field.GetValue(target));
        Assert.Equal(cards + 1, me.SituationsKeyNb.Sum());
        // Resolving also counts one more situation card and files a news item tagged actu0 that
        // starts with the leader's name.
        Assert.Equal(FluxTag.actu0, Gs.alldatas.touslesflux.Last().tag);
        Assert.StartsWith("Elena Marsh : ", Gs.alldatas.touslesflux.Last().text);
    }

    /// <summary>The field a situation kind changes: the planet's block, or the player's field of that name (money: tune).</summary>
    static (object, FieldInfo) Field(situationtypes kind, Player me, Planete pla)
    {
        // The kind's name is the field's name, except money, which maps to tune; a PlaneteData
        // field of that name goes on the planet, any other on the player's pd.
        string name = kind == situationtypes.money ? "tune" : kind.ToString();
        object target = typeof(PlaneteData).GetField(name) != null ? pla.pd : me.pd;
        return (target, target.GetType().GetField(name));
    }

    [Fact]
    public void TheBreakdownCardPassesItsTwoDaysOnce()
    {
        using var h = NewGame();
        var scm = Object.FindObjectOfType<SituationCardManager>();
        // Shows the breakdown card for the human; clicking it away resolves it.
        scm.SpitAcard(Gs.perso, Gs.perso.currentPlanet, scm.AllEvents.FindIndex(c => c.type == situationtypes.dayblock));
        h.Run("wait 1", "click CardPanelSit(Clone)");
        // Closing the card passes two days at once, 100 to 98; the next EndTurn goes only to 97,
        // so the block is not counted again.
        Assert.Equal(98, Gs.Timeingame);
        EndTurns(h, 1);
        Assert.Equal(97, Gs.Timeingame);
    }

    [Fact]
    public void ABlockingCardBlocksTheOpenPlanetViewAtOnce()
    {
        using var h = NewGame();
        var scm = Object.FindObjectOfType<SituationCardManager>();
        h.Run("click Spiral_Orion", "wait 1", "click Planet1", "wait 1");
        scm.SpitAcard(Gs.perso, Gs.perso.currentPlanet, scm.AllEvents.FindIndex(c => c.type == situationtypes.dayconfblock));
        // The conference on the blocked open planet is refused as Unavailable, and no day passes.
        h.Run("click CardPanelSit(Clone)", "click Conference", "wait 2");
        Assert.Contains("[CardPanel(Clone)] Unavailable", h.Screen());
        Assert.Equal(100, Gs.Timeingame);
    }

    [Fact]
    public void LostVoiceCancelsTheNextConferenceOnly()
    {
        using var h = NewGame();
        // The cancelled conference costs a day (99) and shows the cancel card; the next one goes
        // ahead and shows the Oui button.
        Gs.perso.cancelnextconf = true;
        h.Run("click Spiral_Orion", "wait 1", "click Planet1", "wait 1", "click Conference", "wait 1");
        Assert.Contains("[CardPanel(Clone)] Oops! Your press conference is cancelled!", h.Screen());
        Assert.Equal(99, Gs.Timeingame);
        h.Run("click CardPanel(Clone)", "click Conference", "wait 2");
        Assert.NotNull(Commands.Find("Oui"));
    }

    [Fact]
    public void ADonationFreezeRefusesFundraisingAtTheFirstClick()
    {
        using var h = NewGame();
        // The event card named e_fundban becomes the one in play.
        Gs.alldatas.ced.current = EventCardManager.instance.AllEvents.FindIndex(c => c.name == "e_fundban");
        h.Run("click Spiral_Orion", "wait 1", "click Planet1", "wait 1", "click Fundraising", "wait 1");
        // One refusal card is shown, and the SmallFundraiser never opens.
        Assert.Single(Commands.Hierarchy(), g => g.name == "CardPanel(Clone)");
        Assert.Null(Commands.Find("SmallFundraiser"));
    }

    /// <summary>
    /// IncludeFields makes System.Text.Json write public fields as well, which it otherwise skips.
    /// </summary>
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

    [Fact]
    public void TheSaveReadsBackEveryPlanetPlayerNewsAndTheEventInPlay()
    {
        using var h = NewGame();
        EndTurns(h, 5); // AI players move and campaign; the first event card comes
        // Sets values that normal play here does not produce, so the image also covers a locked
        // planet, a flag and a planet counter.
        Gs.perso.pd.lockedplanetes.Add(4);
        Gs.perso.pd.hyperdrive = true;
        Gs.map.planetes[3].pd.nbcom = 2;
        Datas played = Gs.alldatas;
        string before = JsonSerializer.Serialize(played, Json);
        Gs.gsl.Save();
        // Load must build a new Datas object whose JSON image is identical to the one played.
        Gs.gsl.Load();
        Assert.NotSame(played, Gs.alldatas);
        Assert.Equal(before, JsonSerializer.Serialize(Gs.alldatas, Json));
    }

    [Theory]
    [InlineData("a_jail", "dayinjail", -1)] // at the threshold or above
    [InlineData("a_broke", "mintune", 1)] // at the threshold or below
    public void AStatisticGrantsItsAchievementAtItsThresholdNotBefore(string achievement, string statistic, int before)
    {
        using var h = new Harness();
        MetaDatas md = MetaDatas.instance;
        int i = md.achievs.FindIndex(a => a.name == achievement);
        // Setting the statistic's property alone grants the achievement, and Restart shows it was
        // stored.
        var set = typeof(MetaDatas).GetProperty(statistic);
        // before moves the value one step short of the threshold: one below for a_jail, one above
        // for a_broke.
        set.SetValue(md, md.achievs[i].usableint + before);
        Assert.False(md.successfulach[i]);
        set.SetValue(md, md.achievs[i].usableint);
        Assert.True(md.successfulach[i]);
        h.Restart();
        Assert.True(MetaDatas.instance.successfulach[i]);
    }
}
