/*
 * Builds the campaign scene in code. It loads the game data, then creates a light, a controller
 * object that carries the game state with its card, save and flux components, and a canvas whose
 * children are made in a fixed order: background, top bar, map area and click blocker. Components
 * are wired in three ways: by direct field assignment, by Set with a field name, or by Listen on a
 * button event. GameStateController gs collects the texts, map, players and blocker it needs. The
 * map places sectors on a ring with their planets inside, adds one player per leader, and two
 * helpers build the top bar's advisor and panel buttons.
 */
using System.Collections.Generic;
using System.Linq;
using Coffee.UIExtensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The Main scene (the campaign), as the editor's scene file would hold it. PassParam comes from the Menu.
/// Canvas children: 0 Fond (background, Menunoir with the Menu button), 1 ZTop (top bar), 2 UI (0 SecteurDealer, 1 Map, then
/// the planet view), 3 ClickBlock; panels are instantiated after them (MoveToPanel puts its UnderPanel
/// under Canvas child 2's child 0).
/// </summary>
public static class MainScene
{
    public static void Build()
    {
        // GameData.Load must run first, since everything below reads GameData's lists. Those lists
        // are copied into new List instances, so a component changing its own list leaves the
        // loaded data as it was, while the elements themselves stay shared.
        GameData.Load();
        MenuScene.Managers(false);
        var P = new MainPrefabs();

        var lumiere = Go("Lumiere");
        Add<LightScript>(lumiere).mylight = Add<Light>(lumiere);

        // the game controller and the managers its scripts look up
        var gsGo = Go("GameStateController");
        var gs = Add<GameStateController>(gsGo);
        var gsl = Add<GameSaveLoad>(gsGo);
        // GameSaveLoad gets gs by field name here, and gs gets gsl directly further down, so the
        // two hold references to each other.
        Set(gsl, "gsc", gs);
        var ecm = Add<EventCardManager>(gsGo);
        ecm.AllEvents = new List<EventCard>(GameData.EventCards);
        ecm.cardpanel = P.EventCard;
        var scm = Add<SituationCardManager>(gsGo);
        scm.AllEvents = new List<SitCard>(GameData.SitCards);
        scm.cardpanel = P.CardSit;
        Add<ConfCardManager>(gsGo).AllCards = new List<ConfCard>(GameData.ConfCards);
        Add<FluxStock>(gsGo);
        gs.gsl = gsl;
        gs.leaders = new List<Leader>(GameData.Leaders);
        gs.ValuesPla = new List<int>(GameData.ValuesPla);
        gs.Fastinfo = P.Fastinfo;
        gs.endpanel = P.EndPanel;
        gs.tuto = P.TutoManager;

        // The canvas children are created in the order the summary lists, so their sibling indices
        // match it, and ClickBlock, made last, draws above the others.
        var canvas = Go("Canvas");
        Add<Canvas>(canvas);

        // 0: background
        var fond = Image("Fond", canvas.transform);
        fond.color = Color.black;
        var galaxie = At(Image("Galaxie", fond.transform), 0.2f, 0.05f, 0.8f, 0.9f).gameObject;
        Add<Rotate>(galaxie);
        // a click on the galaxy backdrop (alpha-tested) zooms out, like the Back button
        var galaxieClick = Add<RaycastMask>(galaxie);
        var menunoir = At(Image("Menunoir", fond.transform), 0, 0.92f, 1, 1);
        menunoir.color = Color.black;
        // the top bar's backdrop, holding the Menu button: each tutorial step copies it over its shade, so
        // the menu stays at hand; the bar itself lets the pointer through to the copies below it
        menunoir.raycastTarget = false;
        var backdrop = Image("SectorBackdrop", fond.transform);
        backdrop.color = new Color(0, 0, 0, 0.5f);
        backdrop.raycastTarget = false; // a dimmer: the galaxy backdrop under it stays clickable
        backdrop.gameObject.SetActive(false);

        // 1: top bar
        var ztop = At(Go("ZTop", canvas.transform), 0, 0.92f, 1, 1).transform;
        gs.imglogo = At(Image("Logo", ztop), 0.005f, 0.05f, 0.04f, 0.95f);
        var dayLabel = At(Text("DayLabel", ztop, "", "ui_days"), 0.045f, 0.5f, 0.12f, 1);
        gs.daytxt = At(Text("Day", ztop), 0.045f, 0, 0.12f, 0.5f);
        var moneyLabel = At(Text("MoneyLabel", ztop, "", "ui_credits"), 0.125f, 0.5f, 0.2f, 1);
        gs.tunetxt = At(Text("Money", ztop), 0.125f, 0, 0.2f, 0.5f);
        var tooltip = At(Image("Tooltip", ztop), 0.2f, -0.8f, 0.5f, -0.05f);
        Text("TooltipText", tooltip.transform);
        tooltip.gameObject.SetActive(false);
        gs.analysttxt = Advisor("Analyste", "ui_analyst", 0, "analyste_titre", P.Analyst, P.Card, ztop, 0.21f, tooltip.gameObject);
        gs.geopoltxt = Advisor("Geopolitique", "ui_geopolitician", 1, "geopo_titre", P.Geopol, P.Card, ztop, 0.29f, tooltip.gameObject);
        gs.diplomatetxt = Advisor("Diplomatie", "ui_diplomat", 3, "diplomate_titre", P.Diplomat, P.Card, ztop, 0.37f, tooltip.gameObject);
        Advisor("Stratege", "ui_dirtytricks", 2, "stratege_titre", P.BadPanel, P.Card, ztop, 0.45f, tooltip.gameObject);
        Opener("Gotojournalnoir", "ui_info", P.InfoPanel, P.BlockedCard, ztop, 0.55f);
        Opener("Leaders", "ui_leaders", P.LeaderPanel, P.BlockedCard, ztop, 0.62f);
        var back = At(Button("Back", ztop, "ui_back"), 0.69f, 0.1f, 0.76f, 0.9f);
        var toggleMap = Add<ToggleMap>(back.gameObject);
        Listen(back.onClick, toggleMap, "OnClickDeZoom");
        Listen(galaxieClick.onMyOwnEvent, toggleMap, "OnClickDeZoom");
        Add<Endturn>(At(Button("EndTurn", ztop, "ui_endturn"), 0.78f, 0.1f, 0.88f, 0.9f).gameObject);
        // The Menu button is parented under the Menunoir backdrop in the background, not under
        // ZTop, and its span from 0.9 to 0.99 sits to the right of End Turn, which ends at 0.88.
        var menu = At(Button("Menu", menunoir.transform, "ui_menu"), 0.9f, 0.1f, 0.99f, 0.9f);
        var ob = Add<OptionButton>(menu.gameObject);
        Set(ob, "infoPanel", P.SaveAndQuit);
        Listen(menu.onClick, ob, "OnClick");
        var spots = Add<SevenSpot>(ztop.gameObject);
        Set(spots, "l1", new List<TextMeshProUGUI> { dayLabel, gs.daytxt, moneyLabel, gs.tunetxt, gs.analysttxt, gs.geopoltxt, gs.diplomatetxt });
        Set(spots, "l2", new List<Image> { gs.imglogo });

        // 2: the galaxy map and the sector view
        var ui = At(Go("UI", canvas.transform), 0, 0, 1, 0.92f);
        var dealerGo = Go("SecteurDealer", ui.transform, false);
        Add<ActiveCopy>(dealerGo).copy = backdrop.gameObject;
        var dealer = Add<SecteurDealer>(dealerGo);
        var mapGo = At(Go("Map", ui.transform), 0.5f, 0.5f, 0.5f, 0.5f);
        // The map is a square whose side is 90% of the screen height as read during Build, for
        // example 972 units on a 1080-pixel-high screen.
        mapGo.GetComponent<RectTransform>().sizeDelta = new Vector2(0.9f * Screen.height, 0.9f * Screen.height);
        Add<Image>(mapGo).sprite = Engine.BlankSprite("Map");
        var map = Add<Map>(mapGo);
        map.planeteviewprefab = P.PlaneteView;
        map.sectorview = dealerGo;
        Set(map, "state", gs);
        // The dealer, every sector view and every sector below share the same gs and map
        // instances.
        dealer.Sectors = new List<GameObject>(P.SectorViews);
        dealer.map = map;
        dealer.gs = gs;
        foreach (var view in P.SectorViews)
        {
            view.GetComponent<SecteurView>().gs = gs;
            view.GetComponent<SecteurView>().map = map;
        }

        // six sectors around the centre, each holding its planets; then the six players
        var planetes = new List<Planete>();
        // Sorting by number makes map.sectors follow sector numbers, whatever order GameData gives
        // them in.
        foreach (SectorData s in GameData.Sectors.OrderBy(s => s.number))
        {
            // Sector n sits on a circle of radius 0.32 around the map centre, starting at the top
            // and stepping 60 degrees clockwise. n = 0 gives a = π/2 and centre (0.5, 0.82), n = 1
            // gives a = π/6 and centre about (0.78, 0.66), and n = 3 gives (0.5, 0.18), with each
            // sector box 0.34 wide and high.
            float a = Mathf.PI / 2 - s.number * Mathf.PI / 3;
            float cx = 0.5f + 0.32f * Mathf.Cos(a), cy = 0.5f + 0.32f * Mathf.Sin(a);
            var simg = At(Image(s.name, mapGo.transform), cx - 0.17f, cy - 0.17f, cx + 0.17f, cy + 0.17f);
            var sbtn = Add<Button>(simg.gameObject);
            var sec = Add<Sector>(simg.gameObject);
            sec.Planetes = new List<int>(s.Planetes);
            sec.neighbors = new List<int>(s.neighbors);
            sec.number = s.number;
            sec.key = s.key;
            sec.sv = dealer;
            sec.selected = Engine.BlankSprite(s.name + "_selected");
            // The image's starting sprite is kept as the non-selected look, alongside the separate
            // selected sprite loaded above.
            sec.nonselected = simg.sprite;
            sec.nom = At(Text("SectorName", simg.transform, "", s.key), 0, 0.85f, 1, 1);
            Listen(sbtn.onClick, sec, "OnClick");
            map.sectors.Add(sec);
            for (int j = 0; j < s.Planetes.Count; j++)
            {
                // First throws when a sector lists a planet number with no record, and likewise
                // below for an unknown race or type name, so Build stops on inconsistent data.
                PlaneteRecord r = GameData.Planetes.First(x => x.number == s.Planetes[j]);
                // Planets run left to right in steps of 0.17 and alternate between two heights: j
                // = 0 at (0.15, 0.3), j = 1 at (0.32, 0.6), j = 2 at (0.49, 0.3), and j = 4 at
                // (0.83, 0.3), whose box reaches 0.89.
                float px = 0.15f + 0.17f * j, py = j % 2 == 0 ? 0.3f : 0.6f;
                var pimg = At(Image(r.name, simg.transform), px - 0.06f, py - 0.08f, px + 0.06f, py + 0.08f);
                var pl = Add<Planete>(pimg.gameObject);
                pl.number = r.number;
                pl.secteur = sec;
                pl.race = GameData.Races.First(x => x.name == r.race);
                pl.type = GameData.Types.First(x => x.name == r.type);
                At(Text("PlanetName", pimg.transform, "", r.name), 0, -0.4f, 1, 0);
                planetes.Add(pl);
            }
        }
        // map.planetes is ordered by planet number across all sectors, not grouped by sector.
        map.planetes = planetes.OrderBy(p => p.number).ToList();
        gs.AllPlayers = new List<Player>();
        // One Player is made per leader in GameData.Leaders order, the same order gs.leaders was
        // copied in, and each marker image is 20 by 20 units.
        foreach (Leader ld in GameData.Leaders)
        {
            var pimg = At(Image(ld.name, mapGo.transform), 0.5f, 0.5f, 0.5f, 0.5f);
            pimg.rectTransform.sizeDelta = new Vector2(20, 20);
            var player = Add<Player>(pimg.gameObject);
            player.map = map;
            player.state = gs;
            player.ld = ld;
            player.MovePanel = P.MoveToPanel;
            gs.AllPlayers.Add(player);
        }
        gs.map = map;

        // 3: shown while days pass (GameStateController.clickblock)
        var block = Image("ClickBlock", canvas.transform);
        block.color = new Color(0, 0, 0, 0.3f);
        Add<Above>(block.gameObject);
        Add<Rotate>(At(Image("Spinner", block.transform), 0.47f, 0.45f, 0.53f, 0.55f).gameObject);
        var fill = At(Image("LoadingFill", block.transform), 0.45f, 0.4f, 0.55f, 0.42f);
        Add<UILigthscript>(fill.gameObject).img = fill;
        // The blocker is built hidden, and gs.clickblock is the controller's only handle to it.
        block.gameObject.SetActive(false);
        gs.clickblock = block;
    }

    /// <summary>An advisor button of the top bar (InfoButton with its block slot, a shine, a tooltip) and its counter.</summary>
    static TextMeshProUGUI Advisor(string name, string key, int slot, string tipKey, GameObject panel, GameObject warning, Transform bar, float x, GameObject tooltip)
    {
        // Advisor buttons are 0.075 wide, so the calls at 0.21, 0.29, 0.37 and 0.45 leave 0.005
        // gaps, and the last one ends at 0.525, before the first opener at 0.55.
        var b = At(Button(name, bar, key), x, 0.1f, x + 0.075f, 0.9f);
        var ib = Add<InfoButton>(b.gameObject);
        // The slot goes to forbiddenint, and the four advisors use 0, 1, 3 and 2.
        ib.forbiddenint = slot;
        Set(ib, "infoPanel", panel);
        Set(ib, "WarningPanel", warning);
        Listen(b.onClick, ib, "OnClick");
        var shine = Add<AnimBtnCons>(b.gameObject);
        shine.sef = Add<ShinyEffectForUGUI>(b.gameObject);
        shine.speed = 0.5f;
        shine.offset = 0.1f;
        // Every advisor's hover shows the same Tooltip object from the top bar, each with its own
        // text key.
        var hover = Add<OnHover>(b.gameObject);
        hover.gb = tooltip;
        hover.key = tipKey;
        // Slot 2 gets no counter and returns null, which the Stratege call discards. The other
        // slots return a child text named after the button plus "Count", which Build stores on gs
        // and lists in SevenSpot.
        return slot == 2 ? null : At(Text(name + "Count", b.transform), 0.8f, 0, 1, 0.5f);
    }

    /// <summary>A top bar button opening a panel unless an event card disables it (InfoButton2, -1: never).</summary>
    static void Opener(string name, string key, GameObject panel, GameObject warning, Transform bar, float x)
    {
        // Openers are 0.065 wide: 0.55 to 0.615 and 0.62 to 0.685, both ending before Back starts
        // at 0.69.
        var b = At(Button(name, bar, key), x, 0.1f, x + 0.065f, 0.9f);
        var ib = Add<InfoButton2>(b.gameObject);
        Set(ib, "infoPanel", panel);
        // Openers receive P.BlockedCard as their warning panel, where the advisors receive P.Card.
        Set(ib, "WarningPanel", warning);
        Listen(b.onClick, ib, "OnClick");
    }
}
