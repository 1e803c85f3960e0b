using System.Collections.Generic;
using System.Linq;
using Coffee.UIExtensions;
using RandomchaosLtd.SAUIM;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Build;

/// <summary>
/// The prefabs the Main scene's scripts instantiate, as the editor's prefab files would hold them.
/// One instance is made per scene build (Engine.Reset destroys prefabs, so nothing is cached).
/// </summary>
public class MainPrefabs
{
    public GameObject Card, BlockedCard, PassCard, EventCard, CardSit, Fastinfo, ClickBloc, StatEffect;
    public GameObject Conference, Pub, LeveeFond, PlaneteView, Compagnon, UnderPanel, TravelVideo, MoveToPanel;
    public GameObject Analyst, Geopol, Diplomat, Protected, ChooseTarget, BadPanel, InfoPanel, LeaderCard, LeaderPanel;
    public GameObject EndPanel, SaveAndQuit, TutoManager;
    public List<GameObject> SectorViews = new List<GameObject>();

    public static readonly string[] Axes = { "Religion", "Techno", "Secu", "Ecolo", "Economie" };

    public MainPrefabs()
    {
        Card = CardPanelPrefab("CardPanel", false, null, null);
        BlockedCard = CardPanelPrefab("BlockedCard", false, "inaccessible", "blocage");
        PassCard = CardPanelPrefab("CardPanelPass", false, null, null);
        EventCard = CardPanelPrefab("EventCardPanel", false, null, null);
        CardSit = CardPanelPrefab("CardPanelSit", true, null, null);

        Fastinfo = Prefab("Fastinfo");
        Img(Fastinfo).color = new Color(0, 0, 0, 0.6f);
        Add<Button>(Fastinfo);
        At(Text("FastinfoText", Fastinfo.transform), 0.25f, 0.4f, 0.75f, 0.6f);

        ClickBloc = Prefab("ClickBloc");
        Img(ClickBloc).color = Color.clear;

        StatEffect = Prefab("StatEffect");
        Img(StatEffect);
        Image("StatEffectInner", StatEffect.transform);

        Conference = ConferencePrefab();
        Pub = PubPrefab();
        LeveeFond = LeveeFondPrefab();
        LeaderCard = LeaderCardPrefab();
        PlaneteView = PlaneteViewPrefab();

        Compagnon = Prefab("PlaneteCompagnon");
        Img(Compagnon).color = new Color(1, 1, 1, 0.5f);
        Add<PlaneteCompagnon>(Compagnon).leaderimg = At(Image("LeaderImg", Compagnon.transform), 0.9f, 0.9f, 0.9f, 0.9f);
        SectorViews.Add(SectorView("Spiral_View", new[] { new Vector2(0.5f, 0.5f), new Vector2(0.68f, 0.62f), new Vector2(0.48f, 0.8f), new Vector2(0.26f, 0.56f), new Vector2(0.4f, 0.22f) }));
        SectorViews.Add(SectorView("Nebula_View", new[] { new Vector2(0.3f, 0.7f), new Vector2(0.55f, 0.78f), new Vector2(0.75f, 0.55f), new Vector2(0.5f, 0.4f), new Vector2(0.25f, 0.3f) }));
        SectorViews.Add(SectorView("Astral_View", new[] { new Vector2(0.15f, 0.3f), new Vector2(0.33f, 0.45f), new Vector2(0.5f, 0.6f), new Vector2(0.67f, 0.45f), new Vector2(0.85f, 0.3f) }));

        UnderPanel = UnderPanelPrefab();
        TravelVideo = TravelVideoPrefab();
        MoveToPanel = MoveToPanelPrefab();

        Analyst = AdvisorPanel<Analyste>("AnalystPanel", "HireAnalyst", "CloseAnalyst", "analyste_titre");
        Geopol = AdvisorPanel<Geopolitique>("GeopoliticianPanel", "HireGeopolitician", "CloseGeopolitician", "geopo_titre");
        Diplomat = AdvisorPanel<Diplomate>("DiplomatPanel", "HireDiplomat", "CloseDiplomat", "diplomate_titre");
        Protected = Prefab("Protected");
        Img(Protected).color = new Color(0.2f, 0.4f, 1, 0.6f);
        ChooseTarget = ChooseTargetPrefab();
        BadPanel = BadPanelPrefab();
        InfoPanel = InfoPanelPrefab();
        LeaderPanel = LeaderPanelPrefab();
        EndPanel = EndPanelPrefab();
        SaveAndQuit = SaveAndQuitPrefab();
        TutoManager = TutoManagerPrefab();
    }

    // ---- small helpers ----

    /// <summary>An Image (blank sprite) on an existing object.</summary>
    public static Image Img(GameObject go)
    {
        var im = Add<Image>(go);
        im.sprite = Engine.BlankSprite(go.name);
        return im;
    }

    /// <summary>A button wired in the inspector to target.method.</summary>
    public static Button Btn(string name, Transform parent, string key, Object target, string method, float x0, float y0, float x1, float y1)
    {
        var b = At(Button(name, parent, key), x0, y0, x1, y1);
        if (target != null)
            Listen(b.onClick, target, method);
        return b;
    }

    static TextMeshProUGUI Label(Button b) => b.transform.Find("Text").GetComponent<TextMeshProUGUI>();

    static T Off<T>(T c) where T : Component
    {
        c.gameObject.SetActive(false);
        return c;
    }

    /// <summary>Five gauges (0 Religion, 1 Techno, 2 Secu, 3 Ecolo, 4 Economie): an under bar, a fill and a marker each.</summary>
    LeaderStatMono Stats(string name, Transform parent, float x0, float y0, float x1, float y1)
    {
        var go = At(Go(name, parent), x0, y0, x1, y1);
        var l = Add<LeaderStatMono>(go);
        l.Unders = new List<Image>();
        for (int i = 0; i < 5; i++)
        {
            var g = At(Go("Gauge" + Axes[i], go.transform), 0.2f * i + 0.02f, 0, 0.2f * i + 0.18f, 1);
            l.Unders.Add(Image("Under", g.transform));
            var fill = Image("Fill", g.transform);
            fill.fillAmount = 0.5f;
            var marker = At(Image("Marker", g.transform), 0, 0.48f, 1, 0.52f);
            Set(l, Axes[i], marker.rectTransform);
            Set(l, Axes[i] + "target", fill);
        }
        Set(l, "prefabcompagnon", StatEffect);
        return l;
    }

    // ---- cards and notices ----

    GameObject CardPanelPrefab(string name, bool sit, string titleKey, string textKey)
    {
        var p = Prefab(name);
        Img(p).color = new Color(0, 0, 0, 0.6f);
        Add<Button>(p);
        CardPanel c = sit ? Add<CardPanelSit>(p) : Add<CardPanel>(p);
        c.titre = At(Text("CardTitle", p.transform, "", titleKey), 0.3f, 0.65f, 0.7f, 0.75f);
        c.main = At(Text("CardText", p.transform, "", textKey), 0.3f, 0.4f, 0.7f, 0.65f);
        c.opt = At(Text("CardOption", p.transform), 0.3f, 0.3f, 0.7f, 0.4f);
        return p;
    }

    // ---- the press conference ----

    GameObject ConferencePrefab()
    {
        var p = Prefab("Conference");
        Img(p).color = new Color(0, 0, 0, 0.8f);
        var conf = Add<Conference>(p);
        conf.me = p;
        Set(conf, "titre", At(Text("QuestionNumber", p.transform), 0.4f, 0.9f, 0.6f, 0.97f));
        Set(conf, "main", At(Text("Question", p.transform), 0.2f, 0.7f, 0.8f, 0.88f));
        Set(conf, "raceimg", At(Image("RaceImage", p.transform), 0.02f, 0.7f, 0.15f, 0.95f));
        Set(conf, "lsm", Stats("ConfStats", p.transform, 0.65f, 0.05f, 0.98f, 0.3f));

        var drag = At(Image("Dragger", p.transform), 0.4f, 0.35f, 0.6f, 0.65f);
        var d = Add<Dragger>(drag.gameObject);
        d.conf = conf;
        d.ClickBloc = ClickBloc;
        // the three answers: a button (its label, a halo and a highlight text inside) and, at the
        // same place, the arrow the card snaps to when dragged near it
        Button Answer(string name, string key, string method, float x, float y, out Image arrow, out Image halo, out TextMeshProUGUI lit)
        {
            var b = Btn(name, p.transform, key, d, method, x - 0.08f, y - 0.05f, x + 0.08f, y + 0.05f);
            halo = Off(Image("Halo" + name, b.transform));
            lit = Off(Text("Label" + name, b.transform, "", key));
            arrow = Off(At(Image("Fleche" + name, p.transform), x - 0.08f, y - 0.05f, x + 0.08f, y + 0.05f));
            return b;
        }
        var oui = Answer("Oui", "ui_yes", "Yes", 0.8f, 0.5f, out d.oui, out d.oui2, out d.oui3);
        var non = Answer("Non", "ui_no", "No", 0.2f, 0.5f, out d.non, out d.non2, out d.non3);
        var nspp = Answer("NSPP", "ui_joker", "Joker", 0.5f, 0.15f, out d.joker, out d.joker2, out d.joker3);
        Set(d, "jokerint", Text("JokerCount", nspp.transform, "2"));
        Add<OnHoverConf>(oui.gameObject).i = 0;
        Add<OnHoverConf>(non.gameObject).i = 1;
        var ms = Add<MinSize>(oui.gameObject);
        ms.tmp = new List<TextMeshProUGUI> { Label(oui), Label(non), Label(nspp) };
        ms.tmpesclave = new List<TextMeshProUGUI>();
        return p;
    }

    // ---- the planet view and what it opens ----

    GameObject PubPrefab()
    {
        var p = Prefab("Pub");
        Img(p).color = new Color(0, 0, 0, 0.7f);
        var pub = Add<Pub>(p);
        At(Text("PubTitle", p.transform, "", "ui_advertising"), 0.3f, 0.88f, 0.7f, 0.96f);
        pub.sd = At(Slider("PubSlider", p.transform, -6, 6, true), 0.2f, 0.75f, 0.8f, 0.82f);
        pub.txt = At(Text("PubCost", p.transform), 0.2f, 0.65f, 0.8f, 0.74f);
        pub.nb = At(Text("PubEffect", p.transform), 0.82f, 0.75f, 0.9f, 0.82f);
        string[] names = { "Religion", "Technology", "Security", "Ecology", "Economy" };
        string[] keys = { "ui_religion", "ui_techno", "ui_security", "ui_ecology", "ui_economy" };
        pub.tgs = new List<Toggle>();
        for (int i = 0; i < 5; i++)
            pub.tgs.Add(At(Toggle(names[i], p.transform, keys[i]), 0.1f + 0.16f * i, 0.52f, 0.24f + 0.16f * i, 0.6f));
        pub.lsd = Stats("PubStats", p.transform, 0.2f, 0.2f, 0.8f, 0.5f);
        Set(pub, "btn1", Btn("LaunchCampaign", p.transform, "ui_go", pub, "Go", 0.55f, 0.05f, 0.75f, 0.15f));
        Btn("ClosePub", p.transform, "ui_close", pub, "DoDestroy", 0.25f, 0.05f, 0.45f, 0.15f);
        return p;
    }

    GameObject LeveeFondPrefab()
    {
        var p = Prefab("LeveeFond");
        Img(p).color = new Color(0, 0, 0, 0.7f);
        var lf = Add<LeveeFond>(p);
        At(Text("FundTitle", p.transform, "", "ui_fundraising"), 0.3f, 0.85f, 0.7f, 0.95f);
        string[] names = { "SmallFundraiser", "MediumFundraiser", "LargeFundraiser" };
        for (int i = 0; i < 3; i++)
        {
            var b = At(Button(names[i], p.transform), 0.3f, 0.65f - 0.15f * i, 0.7f, 0.77f - 0.15f * i);
            Set(lf, "btn" + (i + 1), b);
            Set(lf, "tmp" + (i + 1), Text("Text", b.transform));
        }
        Btn("CloseFundraising", p.transform, "ui_close", lf, "DoDestroy", 0.4f, 0.08f, 0.6f, 0.18f);
        return p;
    }

    /// <summary>MiniChooseCharac: a leader's card (InfoLeader opens it).</summary>
    GameObject LeaderCardPrefab()
    {
        var p = Prefab("LeaderCard");
        Img(p);
        var m = Add<MiniChooseCharac>(p);
        var c = At(Go("LeaderCardContent", p.transform), 0.25f, 0.15f, 0.75f, 0.85f);
        m.logo = At(Image("LeaderCardLogo", c.transform), 0.02f, 0.85f, 0.12f, 0.98f);
        var back = At(Image("LeaderCardBack", c.transform), 0.02f, 0.2f, 0.45f, 0.8f);
        m.Custom = Button("LeaderCardPortrait", back.transform);
        m.nametxt = At(Text("LeaderCardName", c.transform), 0.5f, 0.8f, 0.98f, 0.95f);
        At(Text("RaceLabel", c.transform, "", "ui_race"), 0.5f, 0.7f, 0.65f, 0.78f);
        m.race = At(Text("LeaderCardRace", c.transform), 0.65f, 0.7f, 0.98f, 0.78f);
        m.desc = At(Text("LeaderCardDesc", c.transform), 0.5f, 0.25f, 0.98f, 0.68f);
        m.leaders = new List<Leader>(GameData.Leaders);
        Btn("CloseLeaderCard", c.transform, "ui_close", m, "Destoy", 0.7f, 0.02f, 0.98f, 0.15f);
        return p;
    }

    GameObject PlaneteViewPrefab()
    {
        // inactive like a closed view: SecteurView / Player switch it on, which runs PlaneteView.Init
        var p = Prefab("PlaneteView", false);
        var pv = Add<PlaneteView>(p);
        pv.img = At(Image("PlanetImage", p.transform), 0.3f, 0.25f, 0.7f, 0.85f);
        Add<MoveAnimpla>(Image("PlanetScan", pv.img.transform).gameObject);
        Set(pv, "t1", At(Text("PlanetName", p.transform), 0.35f, 0.88f, 0.65f, 0.96f));
        Set(pv, "t12", At(Text("PlanetCaption", p.transform), 0.35f, 0.84f, 0.65f, 0.88f));
        Set(pv, "t13", At(Image("PlanetFrame", p.transform), 0.33f, 0.84f, 0.67f, 0.97f).gameObject);
        var lead = At(Go("PlanetLeader", p.transform), 0.72f, 0.85f, 0.98f, 0.97f);
        pv.ldsectortmg = At(Image("PlanetLeaderLogo", lead.transform), 0, 0, 0.25f, 1);
        pv.ldsectortxt = At(Text("PlanetLeaderName", lead.transform), 0.3f, 0, 1, 1);
        pv.apasleader = Engine.BlankSprite("apasleader");

        var fond = At(Image("PlanetPanel", p.transform), 0, 0, 1, 0.83f).gameObject;
        fond.GetComponent<Image>().color = new Color(0, 0, 0, 0.3f);
        pv.fondpanel = fond;
        pv.main = At(Go("PlanetPage", fond.transform), 0.02f, 0.3f, 0.3f, 0.95f);
        Set(pv, "t2", At(Text("PageTitle", pv.main.transform), 0, 0.85f, 1, 1));
        Set(pv, "t3", At(Text("PageText", pv.main.transform), 0, 0.3f, 1, 0.85f));
        Set(pv, "lsmpla", Stats("PlanetStats", pv.main.transform, 0, 0.3f, 1, 0.8f));
        pv.sld = At(Slider("FuckingSlider", fond.transform, 0, 2, true), 0.02f, 0.2f, 0.3f, 0.27f);
        Listen(pv.sld.onValueChanged, pv, "SliderChange");
        pv.sldimg = Image("SliderFill", pv.sld.transform);
        Btn("PreviousPage", fond.transform, "ui_moins", pv, "Moins", 0.02f, 0.1f, 0.15f, 0.18f);
        Btn("NextPage", fond.transform, "ui_plus", pv, "Plus", 0.17f, 0.1f, 0.3f, 0.18f);
        pv.buttonparent = At(Go("PlanetActions", fond.transform), 0.35f, 0.02f, 0.65f, 0.22f);
        Set(pv, "conf", At(Button("Conference", pv.buttonparent.transform, "ui_conference"), 0, 0, 0.32f, 1));
        Set(pv, "com", At(Button("Advertising", pv.buttonparent.transform, "ui_advertising"), 0.34f, 0, 0.66f, 1));
        Set(pv, "fond", At(Button("Fundraising", pv.buttonparent.transform, "ui_fundraising"), 0.68f, 0, 1, 1));
        pv.close = At(Button("ClosePlanet", fond.transform, "ui_back"), 0.85f, 0.02f, 0.98f, 0.1f).gameObject;
        pv.rop = Ranking(fond.transform);

        Set(pv, "ComObj", Pub);
        Set(pv, "FondObj", LeveeFond);
        Set(pv, "InterviewObj", Conference);
        Set(pv, "WarningPanel", Card);
        Set(pv, "WarningPanel2", PassCard);
        return p;
    }

    /// <summary>
    /// Six rows (a leader's vote logo and score) and the threshold marker, all siblings. A row's
    /// InfoLeader is there for AnimMe only: its number would be a place in the overall standings.
    /// </summary>
    RankingOnPlanete Ranking(Transform parent)
    {
        var go = At(Go("Ranking", parent), 0.72f, 0.25f, 0.98f, 0.95f);
        var rop = Add<RankingOnPlanete>(go);
        var img = At(Image("Threshold", go.transform), 0, 0.86f, 1, 0.88f);
        At(Text("ThresholdLabel", img.transform, "", "ui_threshold"), 0, 0, 0.7f, 1);
        rop.valeurlimite = At(Text("ThresholdValue", img.transform), 0.7f, 0, 1, 1);
        rop.img = img.transform;
        rop.votes = new List<Image>();
        rop.percentages = new List<TextMeshProUGUI>();
        for (int k = 1; k <= 6; k++)
        {
            float y = 1 - 0.14f * k;
            var row = At(Button("Rank" + k, go.transform), 0, y, 1, y + 0.12f);
            var il = Add<InfoLeader>(row.gameObject);
            var frame = At(Image("VoteFrame" + k, row.transform), 0, 0, 0.3f, 1);
            rop.votes.Add(Image("Vote" + k, frame.transform));
            var bar = At(Image("ScoreBar" + k, row.transform), 0.35f, 0, 1, 1);
            rop.percentages.Add(Text("Score" + k, bar.transform));
            il.particles = Off(Image("Particles" + k, row.transform)).gameObject;
        }
        return rop;
    }

    /// <summary>A sector view: one button a planet (Planet1.. in the sector's planet order).</summary>
    GameObject SectorView(string name, Vector2[] pos)
    {
        var p = Prefab(name);
        // a tint: a click beside the planets reaches the galaxy backdrop (RaycastMask), which zooms out
        var tint = Img(p);
        tint.color = new Color(0, 0, 0, 0.2f);
        tint.raycastTarget = false;
        var sv = Add<SecteurView>(p);
        sv.buts = new List<Button>();
        for (int k = 0; k < pos.Length; k++)
        {
            var b = At(Button("Planet" + (k + 1), p.transform), pos[k].x - 0.07f, pos[k].y - 0.1f, pos[k].x + 0.07f, pos[k].y + 0.1f);
            Add<AlphaButton>(b.gameObject);
            sv.buts.Add(b);
        }
        sv.comp = Compagnon;
        return p;
    }

    GameObject UnderPanelPrefab()
    {
        var p = Prefab("UnderPanel");
        var up = Add<UnderPanel>(p);
        up.Main = Image("UnderMask", p.transform);
        Add<SoftMaskScript>(up.Main.gameObject);
        up.Main.enabled = false;
        var lines = Off(Go("UnderLines", p.transform).transform);
        up.child1 = Image("Line1", lines).rectTransform;
        up.child2 = Image("Line2", lines).rectTransform;
        up.child3 = Image("Line3", lines).rectTransform;
        return p;
    }

    /// <summary>The jump clip shown when a trip starts; a click closes it.</summary>
    GameObject TravelVideoPrefab()
    {
        var p = Prefab("TravelVideo");
        Add<RawImage>(p);
        Add<VideoPlayer>(p).clip = new VideoClip { name = "travel", length = 2 };
        var b = Add<Button>(p);
        Listen(b.onClick, Add<Destroy>(p), "Destoy");
        At(Text("Text", p.transform, "", "ui_skip"), 0.45f, 0.05f, 0.55f, 0.1f);
        return p;
    }

    GameObject MoveToPanelPrefab()
    {
        var p = Prefab("MoveToPanel");
        var m = Add<MoveToPanel>(p);
        var main = At(Image("TravelPanel", p.transform), 0.6f, 0.2f, 0.9f, 0.8f);
        m.main = main.rectTransform;
        var t = main.transform;
        Set(m, "titre2", At(Text("TravelTitle", t), 0.05f, 0.88f, 0.95f, 0.98f));
        Set(m, "titre", At(Text("PlanetType", t), 0.05f, 0.78f, 0.95f, 0.87f));
        Set(m, "DistanceTitle", At(Text("DurationTitle", t), 0.05f, 0.66f, 0.5f, 0.75f));
        Set(m, "Distance", At(Text("Duration", t), 0.5f, 0.66f, 0.95f, 0.75f));
        Set(m, "StatusTitle", At(Text("StatusTitle", t), 0.05f, 0.56f, 0.5f, 0.65f));
        Set(m, "Status", At(Text("Status", t), 0.5f, 0.56f, 0.95f, 0.65f));
        m.leader = At(Image("PlanetLeader", t), 0.05f, 0.35f, 0.3f, 0.52f);
        m.indicl = At(Image("EconomyGauge", t), 0.35f, 0.45f, 0.95f, 0.5f);
        m.indicc = At(Image("ValueGauge", t), 0.35f, 0.37f, 0.95f, 0.42f);
        m.cadenas = At(Button("Padlock", t), 0.8f, 0.88f, 0.95f, 0.98f);
        Set(m, "Go1", At(Button("Travel", t, "voyagevers"), 0.05f, 0.05f, 0.5f, 0.2f));
        Btn("CloseTravel", t, "ui_close", m, "Kill", 0.55f, 0.05f, 0.95f, 0.2f);
        m.panel = Off(At(Image("TravelConfirm", p.transform), 0.3f, 0.3f, 0.7f, 0.6f)).gameObject;
        Set(m, "txt", At(Text("TravelCost", m.panel.transform), 0.05f, 0.4f, 0.95f, 0.95f));
        Set(m, "Go2", At(Button("Go", m.panel.transform, "ui_go"), 0.05f, 0.05f, 0.45f, 0.3f));
        Btn("CancelTravel", m.panel.transform, "ui_close", m, "Kill", 0.55f, 0.05f, 0.95f, 0.3f);
        m.UnderPanel = UnderPanel;
        m.aleader = Engine.BlankSprite("aleader");
        m.apasleader = Engine.BlankSprite("apasleader");
        m.cadenas1 = Engine.BlankSprite("cadenas1");
        m.cadenas2 = Engine.BlankSprite("cadenas2");
        m.cardpanel = Card;
        m.video = TravelVideo;
        return p;
    }

    // ---- top bar panels ----

    /// <summary>Analyste / Geopolitique / Diplomate: a slide-in panel (AnimConseiller) with a hire button.</summary>
    GameObject AdvisorPanel<T>(string name, string hire, string close, string titleKey) where T : MonoBehaviour
    {
        var p = Prefab(name);
        Img(p);
        Add<AnimConseiller>(p);
        var a = Add<T>(p);
        var c = At(Go(name + "Content", p.transform), 0.3f, 0.25f, 0.7f, 0.75f);
        Img(c);
        At(Text(name + "Title", c.transform, "", titleKey), 0.05f, 0.85f, 0.95f, 0.97f);
        Set(a, "main", At(Text(name + "Text", c.transform), 0.05f, 0.35f, 0.95f, 0.82f));
        var b = At(Button(hire, c.transform), 0.05f, 0.05f, 0.6f, 0.25f);
        Set(a, "bouton", b);
        Set(a, "btntxt", Text("Text", b.transform));
        Btn(close, c.transform, "ui_close", a, "DoDestroy", 0.65f, 0.05f, 0.95f, 0.25f);
        return p;
    }

    GameObject ChooseTargetPrefab()
    {
        var p = Prefab("ChooseTarget");
        Img(p).color = new Color(0, 0, 0, 0.6f);
        var ct = Add<ChooseTarget>(p);
        ct.parentperso = At(Go("Rivals", p.transform), 0.1f, 0.4f, 0.9f, 0.7f).transform;
        ct.parentplanete = At(Go("TargetPlanets", p.transform), 0.1f, 0.1f, 0.9f, 0.35f).transform;
        ct.planetes = new List<Button>();
        ct.perso = new List<Button>();
        ct.logos = new List<Image>();
        for (int k = 1; k <= 5; k++)
        {
            var b = At(Button("Rival" + k, ct.parentperso), 0.2f * (k - 1), 0, 0.2f * k - 0.02f, 1);
            Image("Portrait", b.transform);
            ct.logos.Add(At(Image("RivalLogo", b.transform), 0, 0, 0.3f, 0.3f));
            ct.perso.Add(b);
        }
        ct.protec = Protected;
        Btn("CloseTargets", p.transform, "ui_close", ct, "DoDestroy", 0.4f, 0.02f, 0.6f, 0.09f);
        return p;
    }

    GameObject BadPanelPrefab()
    {
        var p = Prefab("BadPanel");
        Img(p);
        Add<AnimConseiller>(p);
        var bp = Add<BadPanel>(p);
        var c = At(Go("BadPanelContent", p.transform), 0.2f, 0.1f, 0.8f, 0.9f);
        Img(c);
        At(Text("BadPanelTitle", c.transform, "", "stratege_titre"), 0.05f, 0.9f, 0.95f, 0.98f);
        string[] names = { "TechnicalProblem", "Debate", "Accident", "SectorSmear", "SmearCampaign", "Disaster" };
        bp.Actions = new List<Button>();
        bp.percentages = new List<Image>();
        bp.costs = new List<TextMeshProUGUI>();
        for (int i = 0; i < 6; i++)
        {
            float y = 0.78f - 0.12f * i;
            var b = At(Button(names[i], c.transform), 0.05f, y, 0.75f, y + 0.1f);
            At(Text("Text", b.transform), 0, 0, 0.6f, 1);
            bp.percentages.Add(At(Image("Risk", b.transform), 0.6f, 0.1f, 0.8f, 0.9f));
            bp.costs.Add(At(Text("Cost", b.transform), 0.82f, 0, 1, 1));
            bp.Actions.Add(b);
        }
        var inf = At(Go("Notoriety", c.transform), 0.8f, 0.1f, 0.95f, 0.88f);
        var infamie = Add<Infamie>(inf);
        At(Text("NotorietyLabel", inf.transform, "", "ui_notoriety"), 0, 0.9f, 1, 1);
        Set(infamie, "trans", At(Image("NotorietyBar", inf.transform), 0, 0, 1, 0.1f).rectTransform);
        Set(infamie, "txt", At(Text("NotorietyValue", inf.transform), 0, 0.82f, 1, 0.9f));
        bp.infamie = infamie;
        bp.PanelCibles = ChooseTarget;
        bp.cardpanel = Card;
        Btn("CloseTricks", c.transform, "ui_close", bp, "DoDestroy", 0.4f, 0.01f, 0.6f, 0.07f);
        return p;
    }

    GameObject InfoPanelPrefab()
    {
        var news = Prefab("NewsItem");
        Img(news);
        At(Text("NewsDate", news.transform), 0, 0, 0.15f, 1);
        At(Text("NewsText", news.transform), 0.2f, 0, 1, 1);
        At(Image("NewsTag", news.transform), 0.16f, 0, 0.19f, 1);

        var header = Prefab("SectorHeader");
        Img(header).color = new Color(39f / 255f, 193f / 255f, 214f / 255f, 45f / 255f);
        Add<Button>(header);
        Add<LayoutElement>(header);
        Text("SectorHeaderText", header.transform);

        var row = Prefab("PlanetRow");
        Add<LayoutElement>(row);
        var pi = Add<PlaneteInfo2>(row);
        pi.GoTo = At(Button("GoToPlanet", row.transform), 0, 0, 0.7f, 1);
        pi.nom = Text("PlanetRowName", pi.GoTo.transform);
        pi.leader = At(Image("PlanetRowLeader", row.transform), 0.72f, 0, 0.84f, 1);
        pi.cadenas = At(Button("LockPlanet", row.transform), 0.86f, 0, 1, 1);
        pi.aleader = Engine.BlankSprite("aleader");
        pi.apasleader = Engine.BlankSprite("apasleader");
        pi.acadenas = Engine.BlankSprite("acadenas");
        pi.apascadenas = Engine.BlankSprite("apascadenas");
        pi.acadenaspasmoi = Engine.BlankSprite("acadenaspasmoi");

        var p = Prefab("InfoPanel");
        Img(p).color = new Color(0, 0, 0, 0.8f);
        var ip = Add<InfoPanel>(p);
        var head = At(Go("NewsHeader", p.transform), 0.02f, 0.9f, 0.48f, 0.95f);
        Set(ip, "tm", Text("NewsTitle", head.transform, "", "ui_news"));
        Set(ip, "fluxinfo", At(Go("NewsList", p.transform), 0.02f, 0.05f, 0.48f, 0.9f).GetComponent<RectTransform>());
        var plan = At(Go("PlanetList", p.transform), 0.52f, 0.05f, 0.98f, 0.95f);
        Add<VerticalLayoutGroup>(plan);
        Set(ip, "plan", plan.GetComponent<RectTransform>());
        Set(ip, "flux", news);
        Set(ip, "planeteinfo", row);
        Set(ip, "sectorname", header);
        Btn("CloseInfo", p.transform, "ui_close", ip, "Deactivate", 0.45f, 0.0f, 0.55f, 0.045f);
        return p;
    }

    GameObject LeaderPanelPrefab()
    {
        var p = Prefab("LeaderPanel");
        Img(p).color = new Color(0, 0, 0, 0.8f);
        var lp = Add<LeaderPanel>(p);
        var grid = At(Go("LeaderButtons", p.transform), 0.02f, 0.5f, 0.5f, 0.95f);
        var sl = Add<SmartLayoutGroup>(grid);
        sl.gr = Add<GridLayoutGroup>(grid);
        sl.x = 3;
        sl.y = 2;
        lp.buts = new List<Button>();
        for (int i = 0; i < 6; i++)
        {
            var b = At(Button("Leader" + i, grid.transform), (i % 3) / 3f, i < 3 ? 0.5f : 0, (i % 3 + 1) / 3f - 0.02f, i < 3 ? 1 : 0.48f);
            At(Image("Portrait", b.transform), 0, 0.2f, 1, 1);
            At(Text("Text", b.transform, "", GameData.Leaders[i].name), 0, 0, 1, 0.2f);
            lp.buts.Add(b);
        }
        lp.back = At(Image("LeaderBack", p.transform), 0.55f, 0.55f, 0.75f, 0.95f);
        lp.mainImage = At(Image("LeaderPortrait", lp.back.transform), 0, 0, 1, 1);
        lp.nom = At(Text("LeaderName", p.transform), 0.77f, 0.85f, 0.98f, 0.95f);
        At(Text("HomeworldLabel", p.transform, "", "ui_homeworld"), 0.77f, 0.75f, 0.98f, 0.82f);
        lp.pltext = At(Text("LeaderHomeworld", p.transform), 0.77f, 0.68f, 0.98f, 0.75f);
        lp.tunetxt = At(Text("LeaderMoney", p.transform), 0.77f, 0.6f, 0.98f, 0.67f);
        var flux = Prefab("LeaderNews");
        Img(flux);
        Text("LeaderNewsText", flux.transform);
        lp.flux = flux;
        lp.parentflux1 = At(Go("LeaderNewsList", p.transform), 0.02f, 0.08f, 0.6f, 0.45f).transform;
        lp.parentflux2 = At(Go("LeaderNewsList2", p.transform), 0.62f, 0.08f, 0.98f, 0.45f).transform;
        // its own card: InfoLeader with -1 shows the human's leader
        var track = At(Button("MyLeaderInfo", p.transform, "ui_info"), 0.77f, 0.5f, 0.98f, 0.58f);
        var frame = Image("MyLeaderFrame", track.transform);
        Image("MyLeaderLogo", frame.transform);
        var il = Add<InfoLeader>(track.gameObject);
        Set(il, "infoPanel", LeaderCard);
        il.particles = Off(Image("MyLeaderParticles", track.transform)).gameObject;
        Listen(track.onClick, il, "OnClick");
        lp.Trackingbut = track;
        var inf = At(Go("LeaderNotoriety", p.transform), 0.52f, 0.5f, 0.54f, 0.95f);
        lp.infm = Add<Infamie>(inf);
        Set(lp.infm, "trans", Image("LeaderNotorietyBar", inf.transform).rectTransform);
        Set(lp.infm, "txt", Text("LeaderNotorietyValue", inf.transform));
        Btn("CloseLeaders", p.transform, "ui_close", lp, "DoDestroy", 0.45f, 0.0f, 0.55f, 0.06f);
        return p;
    }

    GameObject EndPanelPrefab()
    {
        var p = Prefab("EndPanel");
        Img(p).color = Color.black;
        var e = Add<EndPanel>(p);
        var vid = At(Go("EndVideo", p.transform), 0.55f, 0.4f, 0.98f, 0.95f);
        Add<RawImage>(vid);
        var sv = Add<showVidEnd>(vid);
        sv.vp = Add<VideoPlayer>(vid);
        sv.wins = GameData.Leaders.Select(l => new VideoClip { name = l.name + "_win", length = 5 }).ToList();
        sv.loses = GameData.Leaders.Select(l => new VideoClip { name = l.name + "_lose", length = 5 }).ToList();
        e.endvid = sv;
        e.logo = At(Image("WinnerLogo", p.transform), 0.02f, 0.85f, 0.1f, 0.98f);
        e.leader = At(Image("WinnerPortrait", p.transform), 0.02f, 0.4f, 0.25f, 0.83f);
        e.tmt = At(Text("Winner", p.transform), 0.27f, 0.6f, 0.53f, 0.95f);
        e.tms = At(Text("StatTitle", p.transform), 0.27f, 0.5f, 0.53f, 0.58f);
        e.imgs = new List<Image>();
        e.txts = new List<TextMeshProUGUI>();
        for (int k = 1; k <= 6; k++)
        {
            float y = 0.46f - 0.06f * k;
            var row = At(Go("StatRow" + k, p.transform), 0.27f, y, 0.53f, y + 0.05f);
            e.imgs.Add(At(Image("StatLogo" + k, row.transform), 0, 0, 0.2f, 1));
            e.txts.Add(At(Text("StatValue" + k, row.transform), 0.25f, 0, 1, 1));
        }
        Btn("PreviousStat", p.transform, "ui_moins", e, "Moins", 0.27f, 0.02f, 0.38f, 0.08f);
        Btn("NextStat", p.transform, "ui_plus", e, "Plus", 0.42f, 0.02f, 0.53f, 0.08f);
        Btn("BackToMenu", p.transform, "ui_quit", e, "Quit", 0.8f, 0.02f, 0.98f, 0.08f);
        return p;
    }

    /// <summary>The in-game menu: its second button (SaveAndQuit) is the one Tuto greys out.</summary>
    GameObject SaveAndQuitPrefab()
    {
        var p = Prefab("SaveAndQuitPanel");
        Img(p).color = new Color(0, 0, 0, 0.6f);
        var s = Add<SaveAndQuit>(p);
        Btn("Quit", p.transform, "ui_quit", s, "Quit", 0.4f, 0.6f, 0.6f, 0.68f);
        Btn("SaveAndQuit", p.transform, "ui_saveandquit", s, "SaveQuit", 0.4f, 0.5f, 0.6f, 0.58f);
        Btn("CloseMenu", p.transform, "ui_close", s, "Destroy", 0.4f, 0.4f, 0.6f, 0.48f);
        return p;
    }

    // ---- the tutorial ----

    /// <summary>
    /// TutoManager with its steps, in order: a robot greeting (RoBot, DestroyRobot), copies of the
    /// current sector, the current planet, the page slider, the conference button (Tuto14: closes a
    /// second later), a text, the conference card (Tuto15: follows the conference), the three
    /// advisors (several copies), the dirty tricks (the copy keeps its own listener), the news
    /// button (Tuto20: waits for no RoBot), end of turn, then back twice so the galaxy map shows
    /// when the last step ends (TutoManager then looks for the Map). Only the steps with no other
    /// way to end have TutoNext: the robot, the text and the dirty tricks.
    /// </summary>
    GameObject TutoManagerPrefab()
    {
        // the highlighters let the pointer through to the copies they light
        var lighter = Prefab("TutoLighter");
        var glow = Img(lighter);
        glow.color = new Color(1, 1, 0, 0.8f);
        glow.raycastTarget = false;
        Add<Clignote2>(lighter);
        Add<SoftMaskScript>(lighter);
        var big = Prefab("TutoLighterBig");
        var bigGlow = Img(big);
        bigGlow.color = new Color(1, 1, 0, 0.8f);
        bigGlow.raycastTarget = false;
        Add<Clignote2>(big).bigger = true;
        Add<SoftMaskScript>(big);

        var robot = Step("Tuto1", "tuto01", "", null, false, lighter, true);
        var dr = Add<DestroyRobot>(robot);
        dr.img1 = robot.GetComponent<Tuto>().tm.transform.parent.gameObject;
        var rob = At(Image("TutoRobot", robot.transform), 0.1f, 0.2f, 0.3f, 0.6f);
        Add<RoBot>(rob.gameObject);
        dr.img2 = rob.transform;
        var next = robot.transform.Find("TutoNext").GetComponent<Button>();
        next.onClick = new Button.ButtonClickedEvent();
        Listen(next.onClick, dr, "Destoy");

        var tm = Prefab("TutoManager");
        var m = Add<TutoManager>(tm);
        m.TutoSteps = new List<GameObject>
        {
            robot,
            Step("Tuto3", "tuto02", "CurrentSector", null, true, lighter),
            Step("Tuto4", "tuto03", "CurrentPlanete", null, true, lighter),
            Step("Tuto5", "tuto04", "FuckingSlider", null, true, lighter),
            Step("Tuto14", "tuto05", "Conference", null, true, lighter),
            Step("Tuto6", "tuto09", "", null, false, lighter, true),
            Step("Tuto15", null, "Dragger", null, true, big),
            Step("Tuto17", "tuto06", "", new[] { "Analyste", "Geopolitique", "Diplomatie" }, true, lighter),
            Step("Tuto18", "tuto07", "Stratege", null, true, lighter, true),
            Step("Tuto20", "ui_news", "", new[] { "Gotojournalnoir" }, true, lighter),
            Step("Tuto21", "tuto08", "EndTurn", null, true, lighter),
            Step("Tuto22", "ui_back", "Back", null, true, lighter),
            Step("Tuto24", "ui_back", "Back", null, true, lighter),
        };
        return tm;
    }

    GameObject Step(string name, string key, string tocopy, string[] multiple, bool light, GameObject lighter, bool next = false)
    {
        var p = Prefab(name);
        var t = Add<Tuto>(p);
        // child 0; the copy goes to index 1 and its highlighter to index 2
        Image("TutoShade", p.transform).color = new Color(0, 0, 0, 0.3f);
        t.textkey = key ?? "";
        if (key != null)
        {
            var bubble = At(Image("TutoBubble", p.transform), 0.6f, 0.55f, 0.95f, 0.8f);
            t.tm = Text("TutoText", bubble.transform);
        }
        if (next)
        {
            t.BackWindow = Btn("TutoNext", p.transform, "ui_plus", t, "DoDestroy", 0.82f, 0.46f, 0.95f, 0.53f);
        }
        t.tocopy = tocopy;
        t.tocopymultiple = multiple != null ? new List<string>(multiple) : new List<string>();
        t.LightOn = light;
        t.lighter = lighter;
        t.lighter2 = lighter;
        t.toputonlighter = Engine.BlankSprite("toputonlighter");
        return p;
    }
}
