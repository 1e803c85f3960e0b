/*
 * Plays whole games through a Harness. Game builds a seeded game for one leader, typed commands
 * (click, wait, drag, set, hover, leave) drive it, and assertions read the text Screen renders and
 * fields of the GameStateController singleton. The Facts replay one job each, from the map to its
 * result. The Theories first write a starting condition straight into state (an event index,
 * player flags, stats, notoriety), then check the derived duration, price, risk or leader. G, Me,
 * Row and RivalButton read that singleton, so they work only once Game has run.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The Main scene's jobs (9-19) played with the typed commands (state only read, to check), then
/// the rules they rest on (there a test may set what a rule starts from: an event card, a bonus).
/// </summary>
public class GameTests
{
    /// <summary>
    /// Valid only once Game has started a game; every helper and assertion below goes through it.
    /// </summary>
    static GameStateController G => GameStateController.Instance;
    static Player Me => G.perso;

    /// <summary>A new game, the tutorial off, the random draws seeded.</summary>
    static Harness Game(int leader)
    {
        var h = new Harness();
        // Seeded before the intro and the game start, so every random draw after it repeats from
        // run to run; the exact days, credits and news asserted below rest on seed 7.
        Random.InitState(7);
        h.SkipIntro();
        // Clicked before StartGame, so the game begins with the tutorial already switched off.
        h.Run("click Options", "click Tutorial", "click Close");
        h.StartGame(leader);
        return h;
    }

    /// <summary>Ends turns until that day, closing the event cards that come.</summary>
    static void Until(Harness h, int day)
    {
        // Timeingame counts down from 100, so the loop runs while the day is still above the
        // target. The cap of 100 turns stops a game that never gets there, and the Assert then
        // fails instead of the test hanging; a turn that jumps past the day fails there too.
        for (int i = 0; i < 100 && G.Timeingame > day; i++)
            h.Run("click EndTurn", "click EventCardPanel(Clone)");
        Assert.Equal(day, G.Timeingame);
    }

    /// <summary>
    /// Splits on single spaces, in the order S writes the stats, so L(S(x)) is a detached copy only
    /// if the LeaderStats constructor reads the list in that same order; the conference test relies
    /// on this to snapshot a stance.
    /// </summary>
    static LeaderStats L(string s) => new LeaderStats(s.Split(' ').Select(int.Parse).ToList());
    static string S(LeaderStats l) => $"{l.Religion} {l.Techno} {l.Secu} {l.Ecolo} {l.Economie}";
    /// <summary>The planet's row in the info panel (sectors in order).</summary>
    static int Row(Planete p) => 1 + G.map.sectors.SelectMany(s => s.Planetes).ToList().IndexOf(p.number);
    /// <summary>
    /// When no event's name equals ev (the tests pass null for this), FindIndex gives -1 and that
    /// becomes current.
    /// </summary>
    static void PutEvent(string ev) => G.alldatas.ced.current = EventCardManager.instance.AllEvents.FindIndex(e => e.name == ev);
    /// <summary>
    /// The name of the sprite on the Image of the object found by that command name, used for the
    /// padlock states in the diplomat test.
    /// </summary>
    static string Sprite(string name) => Commands.Find(name).GetComponent<Image>().sprite.name;
    static string Tr(string key) => LocalizationManager.instance.GetLocalizedValue(key);
    // the chooser lists the AI players in ranking order
    static string RivalButton(Player p) => "Rival" + (1 + G.list.Select(x => x.Key).Where(x => x.ia).ToList().IndexOf(p));

    [Fact]
    public void GameStartsOnTheHomeWorldWithTheLeadersMoneyAndSituation()
    {
        using var h = Game(4); // Vex Orrin: 110000 credits, and a free analyst for 5 days
        Assert.Contains("J-100\nCredits\n110000\n[Analyste] Analyst 5", h.Screen());
        Assert.Equal("mirabel", Me.currentPlanet.name);
        // Assert.Equal compares order too: IAPlayers must hold every other player, in AllPlayers'
        // order.
        Assert.Equal(G.AllPlayers.Where(p => p != Me), G.IAPlayers);
        foreach (Player p in G.IAPlayers)
            Assert.Equal(G.map.planetes.First(pl => pl.race == p.ld.race), p.currentPlanet);
        // Borr Kaggath starts close enough to the five Kraal planets to lead them
        Assert.Equal((3, 5f), (G.list[0].Key.ld.number, G.list[0].Value));
    }

    [Fact]
    public void MapSectorPlanetPagesAndBack()
    {
        using var h = Game(0);
        h.Run("click Spiral_Orion");
        Assert.Contains("[Planet1]\n[Planet2]\n[Planet3]\n[Planet4]\n[Planet5]", h.Screen());
        h.Run("click Planet1");
        string s = h.Screen();
        // FuckingSlider shows the page index: 0 on the description page, 1 after one NextPage.
        Assert.Contains("Aurelia\nTie\nDescription\nEndless seas and floating cities.\n[FuckingSlider] = 0", s);
        Assert.Contains("Votes needed\n12\n[Rank1] 10\n[Rank2] 0", s);
        h.Run("click NextPage");
        Assert.Contains("Natives: Terrans\nPragmatic, tech-loving traders.\n[FuckingSlider] = 1", h.Screen());
        h.Run("click NextPage");
        // The third page is only checked to exist, through PlanetStats being found by name.
        Assert.NotNull(Commands.Find("PlanetStats"));
        h.Run("click ClosePlanet");
        Assert.Contains("[Planet5]", h.Screen());
        // ClosePlanet went back to the sector page; Back now goes on to the map.
        h.Run("click Back");
        Assert.Contains("[Spiral_Orion] Orion sector Aurelia Thalassa", h.Screen());
        h.Run("click Astral_Draco", "click Planet1");
        // A planet other than the current one offers a trip on its first page.
        Assert.Contains("Travel to Nyxos", h.Screen());
    }

    [Fact]
    public void ThePlanetViewsBackGoesToTheSectorHoweverOftenItOpened()
    {
        using var h = Game(0);
        h.Run("click Spiral_Orion", "click Planet1", "click ClosePlanet", "click Planet1", "click ClosePlanet");
        // Opening and closing the same planet twice must still leave the sector page, not a planet
        // view stacked behind it.
        Assert.Contains("[Planet5]", h.Screen());
    }

    [Fact]
    public void TripPaysTwoThousandADayPassesTheDaysAndLands()
    {
        using var h = Game(0);
        h.Run("click Spiral_Orion", "click Planet2");
        Assert.Contains("Travel to Thalassa\nOcean world\nDuration\n2 days\nStatus\nOpen", h.Screen());
        h.Run("click Travel");
        // 4000 is 2 days at 2000 credits a day.
        Assert.Contains("Travel to Thalassa: cost 4000 credits, duration 2 days.", h.Screen());
        h.Run("click Go", "wait 2", "click TravelVideo(Clone)");
        // The 115000 at start less 4000 gives 111000, and the two days take the count from 100 to
        // 98.
        Assert.Contains("J-98\nCredits\n111000", h.Screen());
        Assert.Contains("Thalassa\nTie\nDescription", h.Screen());
        // PlanetVisited and cpi both use planet number 6, Thalassa's, as Me.currentPlanetint shows
        // below.
        Assert.True(MetaDatas.instance.PlanetVisited[6]);
        Assert.Contains("cpi=\"6\"", File.ReadAllText(Path.Combine(h.Folder, "xmlsave.xml")));
        // a neighbour: 4 days, held on the way by the event card of day 95
        h.Run("click Back", "click Back", "click Spiral_Lyra", "click Planet1", "click Travel", "click Go", "wait 1");
        // After one wait the trip is held at day 95, still on planet 6.
        Assert.Equal((95, 6), (G.Timeingame, Me.currentPlanetint));
        h.Run("click EventCardPanel(Clone)", "wait 2");
        Assert.Equal("vorkan", Me.currentPlanet.name);
        // Four days in all, from 98 to 94, and 111000 less 4 × 2000 leaves 103000.
        Assert.Equal(94, G.Timeingame);
        Assert.Equal(103000, Me.tune);
    }

    [Fact]
    public void ConferenceAnswersMoveTheStatsAndTheRanking()
    {
        using var h = Game(5); // Sssa Thirr starts with a geopolitician for 4 days
        Planete pla = Me.currentPlanet;
        h.Run("click Astral_Hydra", "click Planet1", "click Conference", "wait 2");
        // The Conference component holds the questions the screen shows, so the expectations can
        // use their keys and effects.
        var conf = Object.FindObjectOfType<Conference>();
        // Six questions, none of them repeated.
        Assert.Equal(6, conf.questions.Distinct().Count());
        h.Run("hover Oui");
        Assert.NotNull(Commands.Find("StatEffect(Clone)")); // the geopolitician's preview
        h.Run("leave Oui");
        // Each answer is given once by click and once by drag. A sign of 1 adds the question's
        // effect, -1 subtracts it, and 0 (NSPP) leaves the stance as it is.
        string[] answers = { "drag Dragger Oui", "click Non", "click NSPP", "drag Dragger Non", "click Oui", "drag Dragger NSPP" };
        int[] signs = { 1, -1, 0, -1, 1, 0 };
        // Leader 5 is the human here; L(S(...)) snapshots the stance before the answers change it.
        LeaderStats expect = L(S(pla.AllLeadersview[5]));
        for (int i = 0; i < 6; i++)
        {
            Assert.Contains((i + 1) + "/6\n" + Tr(conf.questions[i].TxtKey), h.Screen());
            LeaderStats e = conf.questions[i].effect();
            if (signs[i] != 0)
                expect = G.SumStats(expect, signs[i] > 0 ? e : G.MinusStats(e));
            h.Run(answers[i], "wait 2");
        }
        Assert.Equal(99, G.Timeingame);
        Assert.Equal(S(expect), S(pla.AllLeadersview[5]));
        // range is the distance from the race's start stats to the planet's personality view. A
        // rank row shows range less the leader's distance, so standing on the stance scores the
        // full range.
        int range = G.CompLeaderStats(pla.Personnalview, new LeaderStats(pla.race.LeaderStatsinit));
        int k = 1 + G.Score[pla].ToList().FindIndex(p => p.Key == Me);
        // k is Me's place in Score[pla], counted from 1. The appended newline lets the last row on
        // screen match as well.
        Assert.Contains($"[Rank{k}] {range - G.CompLeaderStats(expect, pla.Personnalview)}\n", h.Screen() + "\n");
    }

    [Fact]
    public void AnswersTypedDuringAnAnswersSequenceAreRefused()
    {
        using var h = Game(0);
        h.Run("click Spiral_Orion", "click Planet1", "click Conference", "wait 1");
        for (int i = 1; i <= 6; i++)
        {
            Assert.Contains(i + "/6\n", h.Screen());
            // The joker count stays at 2 every round, because each NSPP click is refused.
            Assert.Contains("[NSPP] Joker 2", h.Screen());
            // the answer's blink, and after the sixth the end of the conference, are behind the click blocker
            Assert.Equal("Oui is covered by ClickBloc(Clone)\nNSPP is covered by ClickBloc(Clone)", h.Run("click Oui", "click Oui", "click NSPP"));
            // The wait lets the blink and the blocker end before the next question.
            h.Wait(2);
        }
        // Six answers on the home world take a single day.
        Assert.Equal(99, G.Timeingame);
    }

    [Fact]
    public void CampaignPaysMovesTheChosenStatsAndPassesItsDays()
    {
        using var h = Game(0);
        Planete pla = Me.currentPlanet;
        // Slider at 5, with Technology and Economy picked.
        h.Run("click Spiral_Orion", "click Planet1", "click Advertising", "set PubSlider 5", "click Technology", "click Economy");
        Assert.Contains("Ad campaign: 3 days for 4000 credits", h.Screen());
        h.Run("click LaunchCampaign", "wait 1");
        // 115000 less 4000 is 111000, and the three days take the count to 97.
        Assert.Contains("J-97\nCredits\n111000", h.Screen());
        Assert.Equal("-2 9 2 -1 10", S(pla.AllLeadersview[0])); // +6, economy stops at 10
        Assert.Contains("3 days for 4800 credits", h.Screen()); // dearer each time
        h.Run("set PubSlider -2", "click Religion", "click LaunchCampaign", "wait 1");
        // 111000 - 2400 = 108600, one day later.
        Assert.Contains("J-96\nCredits\n108600", h.Screen());
        // Against the first result, religion, technology and economy each fell by 1, while
        // security and ecology held.
        Assert.Equal("-3 8 2 -1 9", S(pla.AllLeadersview[0]));
        Assert.Contains("[Rank1] 12\nVotes needed\n12", h.Screen()); // now within the votes needed
    }

    [Fact]
    public void CampaignPricesShowTheWholeAmountCharged()
    {
        using var h = Game(0);
        Me.currentPlanet.pd.nbcom = 1; // costplus 1.2: 3000 * 1.2f is 3600.0002 as a float
        h.Run("click Spiral_Orion", "click Planet1", "click Advertising", "set PubSlider 3", "click Religion");
        // Both the price shown and the credits taken (checked next) are 3600.
        Assert.Contains("2 days for 3600 credits", h.Screen());
        h.Run("click LaunchCampaign", "wait 1");
        Assert.Equal(115000 - 3600, Me.tune);
    }

    [Fact]
    public void FundraisersPayByTheEconomyLessEachTimeAndBlockDays()
    {
        using var h = Game(0); // Aurelia's economy 3: 130%
        h.Run("click Spiral_Orion", "click Planet1", "click Fundraising");
        // The base offers of 1000, 2500 and 5000, each times 1.3.
        Assert.Contains("[SmallFundraiser] Party bigwigs: +1300\n[MediumFundraiser] Lobbies: +3250\n[LargeFundraiser] Industry: +6500", h.Screen());
        h.Run("click SmallFundraiser", "wait 1");
        // 115000 + 1300, in one day.
        Assert.Contains("J-99\nCredits\n116300", h.Screen());
        h.Run("click LargeFundraiser", "wait 1");
        // A second fundraiser pays less: 121175 - 116300 = 4875 is three quarters of 6500, and the
        // count goes from 99 to 96.
        Assert.Contains("J-96\nCredits\n121175", h.Screen());
        h.Run("click MediumFundraiser", "wait 1", "click EventCardPanel(Clone)", "click SmallFundraiser", "wait 1");
        // The 1950 gained is 0.6 of 3250, and the small one clicked after it adds nothing; the
        // event card met on the way is closed between them.
        Assert.Contains("J-93\nCredits\n123125", h.Screen());
        Assert.Contains("[SmallFundraiser] Party bigwigs: +0", h.Screen());
    }

    [Fact]
    public void TrickChargesItsPriceAndHarmsTheRivalOrJailsTheHuman()
    {
        using var h = Game(0);
        h.Run("click Stratege");
        // Tricks are locked at first; the notice card is closed and days are passed up to day 80.
        Assert.Contains("Strategist: not available yet.", h.Screen());
        h.Run("click CardPanel(Clone)");
        Until(h, 80);
        h.Run("click Stratege");
        int price = int.Parse(Object.FindObjectOfType<BadPanel>().costs[5].text); // an event may cut it
        // At most five tricks, stopping once credits drop below zero.
        for (int i = 1; i <= 5 && Me.tune >= 0; i++)
        {
            Player rival = G.IAPlayers.First(p => p.pd.daydefended <= 0); // no bodyguards
            int tune = Me.tune;
            h.Run("click Disaster", "click " + RivalButton(rival));
            Assert.Equal(tune - price, Me.tune);
            // Notoriety grows by 40 a trick: 40, 80, 120 and so on.
            Assert.Equal(40 * i, Me.infamie);
            Flux news = FluxStock.Instance.touslesflux.Last();
            // The last news tag tells the outcome: 6 + the rival's leader number when the rival
            // suffered, 12 + the human's number when the human was caught.
            if ((int)news.tag == 6 + rival.ld.number) // suffered
                Assert.Equal(20, rival.dayblock);
            else // caught
                Assert.Equal((12 + Me.ld.number, 30), ((int)news.tag, Me.dayblock));
            // the notice closed: the jail days pass and the panel closes; the news cards that come are closed, the top one first
            h.Run("click Fastinfo(Clone)", "wait 2", "click EventCardPanel(Clone)#2", "click EventCardPanel(Clone)");
            // The panel may have closed with the notice; it is reopened for the next round.
            if (Object.FindObjectOfType<BadPanel>() == null)
                h.Run("click Stratege");
        }
        h.Run("click CloseTricks", "click Stratege");
        // By now credits no longer cover a trick, so the Stratege click reports a shortage.
        Assert.Contains("Not enough credits!", h.Screen());
    }

    [Fact]
    public void AdvisorsAreHiredOnceForTheirPriceAndCountDown()
    {
        using var h = Game(0);
        h.Run("click Analyste");
        Assert.Contains("Analyst: not available yet.", h.Screen());
        h.Run("click CardPanel(Clone)");
        // The notice is closed and turns are ended up to day 95, when the hire goes through.
        Until(h, 95);
        Hire(h, "Analyste", "HireAnalyst", "[Analyste] Analyst 15");
        Assert.StartsWith("no such object", h.Run("click HireAnalyst")); // already hired: no offer
        h.Run("click CloseAnalyst");
        Until(h, 90);
        Hire(h, "Geopolitique", "HireGeopolitician", "[Geopolitique] Geopolitician 15");
        h.Run("click CloseGeopolitician");
        Until(h, 85);
        Hire(h, "Diplomatie", "HireDiplomat", "[Diplomatie] Diplomat 20");
        // Counts go down one a day. The analyst hired on day 95 for 15 shows 5 on day 85, and the
        // geopolitician hired on day 90 shows 10.
        Assert.Contains("[Analyste] Analyst 5\n[Geopolitique] Geopolitician 10", h.Screen());
    }

    /// <summary>Hires an advisor: its price paid, its days shown.</summary>
    static void Hire(Harness h, string advisor, string hire, string counter)
    {
        h.Run("click " + advisor);
        // The price is taken as the third space-separated word of the hire button's text.
        string offer = Commands.Find(hire).GetComponentInChildren<TextMeshProUGUI>().text;
        int price = int.Parse(offer.Split(' ')[2]), tune = Me.tune;
        h.Run("click " + hire);
        Assert.Equal(tune - price, Me.tune);
        Assert.Contains(counter, h.Screen());
        // The counter's last word is the day count, so '[Analyste] Analyst 15' expects 'works for
        // 15 more days.'
        Assert.Contains("works for " + counter.Split(' ').Last() + " more days.", h.Screen());
    }

    [Fact]
    public void DiplomatLocksThreePlanetsAndAiPlayersConferElsewhere()
    {
        using var h = Game(0);
        Until(h, 85);
        // The diplomat is hired on day 85, and the info panel is opened to reach the lock buttons.
        h.Run("click Diplomatie", "click HireDiplomat", "click CloseDiplomat", "click Gotojournalnoir");
        // A planet where an AI player stands but the human does not.
        Planete pla = G.IAPlayers.First(p => p.currentPlanet != Me.currentPlanet).currentPlanet;
        // Four rows: that planet's first, then the first three other rows from 1 to 30.
        int[] rows = new[] { Row(pla) }.Concat(Enumerable.Range(1, 30).Where(r => r != Row(pla)).Take(3)).ToArray();
        foreach (int r in rows)
            h.Run("click LockPlanet#" + r);
        Assert.Equal(3, Me.lockedplanetes.Count); // the fourth is refused
        // Sprite names of the first row, locked, and of the refused fourth row.
        Assert.Equal("acadenas apascadenas", Sprite("LockPlanet#" + rows[0]) + " " + Sprite("LockPlanet#" + rows[3]));
        // Reaches the planet's page through its sector and its place in that sector, counted from
        // 1.
        h.Run("click CloseInfo", "click " + pla.secteur.name, "click Planet" + (1 + pla.secteur.Planetes.IndexOf(pla.number)));
        Assert.Contains("Status\nLocked\n[Padlock]", h.Screen());
        Assert.Equal("cadenas1", Sprite("Padlock"));
        h.Run("click CloseTravel");
        // A snapshot of each AI's stance as seen by the locked planet; five days later none may
        // have changed.
        var before = G.IAPlayers.Select(p => S(pla.AllLeadersview[p.ld.number])).ToList();
        Until(h, 80);
        Assert.Equal(before, G.IAPlayers.Select(p => S(pla.AllLeadersview[p.ld.number])));
        Assert.DoesNotContain(G.IAPlayers, p => p.currentPlanet == pla && p.dayblock == 0);
    }

    [Fact]
    public void InfoPanelListsTheNewsAndThePlanetsBySector()
    {
        using var h = Game(0);
        // Six days of turns first, so that news, event cards among it, has piled up.
        Until(h, 94);
        h.Run("click Spiral_Lyra", "click Gotojournalnoir");
        List<Flux> news = FluxStock.Instance.touslesflux;
        string s = h.Screen();
        Assert.Contains($"News\nJ-{news.Last().date}\n{news.Last().text}\n", s); // newest first
        // One NewsItem row per news entry.
        var items = Commands.Hierarchy().Where(g => g.name == "NewsItem(Clone)").ToList();
        Assert.Equal(news.Count, items.Count);
        Flux card = news.Last(f => (int)f.tag >= 18); // an event card's: red
        // Within a row the second text is the news text, and the second Image carries the colour.
        var row = items.First(g => g.GetComponentsInChildren<TextMeshProUGUI>()[1].text == card.text);
        Assert.Equal(Color.red, row.GetComponentsInChildren<Image>()[1].color);
        Assert.Contains("Orion sector\n[GoToPlanet] Aurelia\n[LockPlanet]\n[GoToPlanet] Thalassa", s);
        // The second header is Cygnus's. The first click hides its planets, so the Draco header
        // follows at once; the second click shows Kepra again.
        h.Run("click SectorHeader(Clone)#2");
        Assert.Contains("Cygnus sector\n[SectorHeader(Clone)] Draco sector", h.Screen());
        h.Run("click SectorHeader(Clone)#2");
        Assert.Contains("[SectorHeader(Clone)] Cygnus sector\n[GoToPlanet] Kepra", h.Screen());
        // Orion's five planet rows take GoToPlanet#1 to #5, so #6 is Cygnus's first planet, Kepra.
        h.Run("click GoToPlanet#6", "wait 1");
        Assert.Contains("Travel to Kepra", h.Screen());
        // Nothing in this walk may have thrown inside the engine.
        Assert.Empty(Engine.LoggedExceptions);
    }

    [Fact]
    public void LeadersPanelShowsARivalsNewsAndInfoOpensALeadersCard()
    {
        using var h = Game(0);
        h.Run("click Spiral_Orion", "click Planet1", "click Rank1", "click Rank2");
        Assert.Null(Commands.Find("LeaderCard(Clone)")); // no ranking row opens another leader's card
        h.Run("click ClosePlanet", "click Back");
        // Tags 1 to 5 mark news about a rival leader.
        IEnumerable<Flux> RivalNews() => FluxStock.Instance.touslesflux.Where(f => (int)f.tag > 0 && (int)f.tag < 6);
        // Up to 30 turns, until such news appears.
        for (int i = 0; i < 30 && !RivalNews().Any(); i++)
            h.Run("click EndTurn", "click EventCardPanel(Clone)");
        Flux last = RivalNews().Last();
        // The tag is the leader's index in G.leaders.
        Leader ld = G.leaders[(int)last.tag];
        h.Run("click Leaders", "click Leader" + ld.number);
        // The home world shown is the localized type name of the first planet of the leader's
        // race.
        string home = Tr(G.map.planetes.First(p => p.race == ld.race).type.name);
        Assert.Contains($"{Tr(ld.name)}\nHome world\n{home}\n", h.Screen());
        Assert.Contains(last.text, h.Screen());
        // MyLeaderInfo opens the human's own card.
        h.Run("click MyLeaderInfo");
        Assert.Contains("Elena Marsh\nRace\nTerrans\nTerran admiral and reformer.", h.Screen());
    }

    /// <summary>Aurelia: stance -5 7 4 -3 6, range 22 (from the race's start), 12 votes needed.</summary>
    [Theory]
    [InlineData("-5 7 4 -3 6", false, "Elena Marsh", 22)] // on the stance: distance 0
    [InlineData("5 7 4 -3 6", false, "Elena Marsh", 12)]  // distance 10 = 22 - 12: just enough
    [InlineData("6 7 4 -3 6", false, "Tie", 11)]          // distance 11: short of the votes
    [InlineData("-5 7 4 -3 6", true, "Tie", 22)]          // a rival as close: nobody leads
    public void PlanetLeaderIsTheClosestAloneWithinTheVotesNeeded(string stats, bool rivalToo, string leader, int score)
    {
        using var h = Game(0);
        Planete aurelia = Me.currentPlanet;
        // Overwrites how Aurelia sees the human; the EndTurn below makes the game work out the
        // leader again from it.
        aurelia.AllLeadersview[0] = L(stats);
        if (rivalToo)
            aurelia.AllLeadersview[1] = L(stats);
        h.Run("click EndTurn", "click Spiral_Orion", "click Planet1");
        Assert.Contains($"Aurelia\n{leader}\n", h.Screen());
        Assert.Contains($"[Rank1] {score}\n", h.Screen());
        // G.list's value counts the planets a player leads, as leader 3's five led planets give 5
        // in the first test.
        Assert.Equal(leader == "Elena Marsh" ? 1 : 0, G.list.First(p => p.Key == Me).Value);
    }

    [Theory]
    [InlineData(null, false, false, "Astral_Draco", 1, 6)]  // far: 3 steps
    [InlineData("e_fuel", false, false, "Astral_Draco", 1, 7)]
    [InlineData("e_storm", false, false, "Spiral_Lyra", 1, 5)] // Lyra closed: one day more
    [InlineData(null, true, false, "Astral_Draco", 1, 1)]   // the secret route
    [InlineData(null, false, true, "Astral_Draco", 1, 5)]   // hyperdrive
    [InlineData("e_fuel", true, true, "Astral_Draco", 1, 1)]
    [InlineData("e_quarantine", false, false, "Nebula_Cygnus", 4, 0)] // Tethys closed: no trip
    public void TripDurationFollowsDistanceEventsAndBonuses(string ev, bool shortcut, bool hyper, string sector, int planet, int days)
    {
        using var h = Game(0);
        // null clears any event.
        PutEvent(ev);
        Me.pd.nextravelshort = shortcut;
        Me.pd.hyperdrive = hyper;
        h.Run("click " + sector, "click Planet" + planet);
        // 0 days stands for a closed destination: no duration is shown and there is no Travel
        // button.
        if (days == 0)
        {
            Assert.Contains("Duration\nStatus\nLocked", h.Screen());
            Assert.Null(Commands.Find("Travel"));
            return;
        }
        Assert.Contains($"Duration\n{days} days", h.Screen());
        // The event card click closes whatever card comes on the way.
        h.Run("click Travel", "click Go", "wait 1", "click EventCardPanel(Clone)", "wait 2");
        // Landed on the chosen planet's number in that sector.
        Assert.Equal(G.map.sectors.First(s => s.name == sector).Planetes[planet - 1], Me.currentPlanetint);
        Assert.Equal(100 - days, G.Timeingame);
        // 2000 a day from 115000, so the 6-day trip leaves 103000.
        Assert.Equal(115000 - 2000 * days, Me.tune);
        // The secret route is used up by one trip.
        Assert.False(Me.pd.nextravelshort);
    }

    [Theory]
    [InlineData(null, false, 0, null, "5 10 15 20 30 40")]
    [InlineData("e_glut", false, 0, "2400 4000 8000 16000 24000 32000", "5 10 15 20 30 40")]
    [InlineData("e_watch", false, 20, null, "31 37 43 50 62 75")] // risks 25% higher
    [InlineData(null, true, 20, null, "12 15 17 20 25 30")]       // the spin doctor halves them
    public void TrickPricesAndRisksFollowTheEventAndNotoriety(string ev, bool spin, int infamie, string prices, string risks)
    {
        using var h = Game(0);
        // Zeroed so that the Stratege click opens the trick panel on the first day, which the
        // trick test above shows is otherwise locked.
        G.dayblockbp = 0;
        PutEvent(ev);
        Me.pd.reducinfamie = spin;
        Me.infamie = infamie;
        // The prices when no event is set.
        prices ??= "3000 5000 10000 20000 30000 40000";
        h.Run("click Stratege");
        var bp = Object.FindObjectOfType<BadPanel>();
        Assert.Equal(prices, string.Join(" ", bp.costs.Select(c => c.text)));
        // Risks are the panel's fill amounts, as whole percents.
        Assert.Equal(risks, string.Join(" ", bp.percentages.Select(p => Mathf.RoundToInt(100 * p.fillAmount))));
        int tune = Me.tune;
        h.Run("click SmearCampaign", "click Rival1");
        // SmearCampaign is charged the fifth price.
        Assert.Equal(tune - int.Parse(prices.Split(' ')[4]), Me.tune);
        // the card gone, the prices are back (once the notice, and any jail days, are over)
        h.Run("click Fastinfo(Clone)", "wait 2", "click EventCardPanel(Clone)", "click CloseTricks");
        PutEvent(null);
        h.Run("click Stratege");
        Assert.Equal("30000", Object.FindObjectOfType<BadPanel>().costs[4].text);
    }

    [Theory]
    [InlineData(-100, 3, "had an accident and loses 10 days.")] // risk at or below 0: never caught
    [InlineData(100, 3, "Caught red-handed! You spend 10 days in jail.")] // 100 or more: always
    [InlineData(0, 1, null)] // Grok Zarthul's bodyguards: he cannot be picked
    public void TrickOutcomeFollowsTheRiskAndTheBodyguards(int infamie, int target, string outcome)
    {
        using var h = Game(0);
        G.dayblockbp = 0;
        Me.infamie = infamie;
        Player rival = G.AllPlayers[target];
        int tune = Me.tune;
        // Accident costs 10000, as checked below.
        h.Run("click Stratege", "click Accident", "click " + RivalButton(rival));
        // A null outcome means the rival could not be picked, so nothing is charged.
        if (outcome == null)
        {
            Assert.Equal(tune, Me.tune);
            return;
        }
        Assert.Equal(tune - 10000, Me.tune);
        Assert.Contains(outcome, h.Screen());
        // dayblock holds the 10 lost days on whoever bore the result.
        Assert.Equal(infamie < 0 ? (10, 0) : (0, 10), (rival.dayblock, Me.dayblock));
    }

    /// <summary>By the planet's economy at start: +10% a point, -5% a point below 0.</summary>
    [Theory]
    [InlineData(1, "+800 +2000 +4000", 4000)]    // Kepra, economy -4
    [InlineData(3, "+3400 +8500 +17000", 17000)] // Vorkan, 7, and Borr Kaggath's matching funds
    public void FundraisingReturns(int leader, string offer, int large)
    {
        using var h = Game(leader);
        // Takes the amount, the last word, from each fundraiser button.
        string Offer() => string.Join(" ", new[] { "Small", "Medium", "Large" }.Select(n =>
            Commands.Find(n + "Fundraiser").GetComponentInChildren<TextMeshProUGUI>().text.Split(' ').Last()));
        h.Run("click " + Me.currentPlanet.secteur.name, "click Planet1", "click Fundraising");
        // Kepra at -4 gives 1 - 4 × 0.05 = 0.8 of 1000, 2500 and 5000. Vorkan at 7 gives 1.7 times
        // them, 1700, 4250 and 8500, shown doubled.
        Assert.Equal(offer, Offer());
        int tune = Me.tune;
        h.Run("click LargeFundraiser", "wait 1");
        // Only the large amount is added, once, after its wait.
        Assert.Equal(tune + large, Me.tune);
    }
}
