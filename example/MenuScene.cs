/*
 * Builds the Menu scene and the prefabs its scripts use, all in code. Build loads the game data,
 * creates the manager objects, then a canvas with the intro video, its subtitles and a StartPanel.
 * StartPanel's Menu field gets the main menu prefab. MenuPrefab builds that menu's buttons and the
 * panel each one opens: options, achievements, the Facebook example menus and the leader choice.
 * Every button is wired with Listen, which gets the target method's name as a string. Set writes
 * fields by their name in the same way.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using static Build;

/// <summary>
/// The Menu scene and the prefabs its scripts instantiate, as the editor files would hold them.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Langs and LangNames are parallel arrays: OptionsPanel loops over Langs.Length and reads
    /// LangNames[i] for the label, so both must keep the same length and order.
    /// </summary>
    public static readonly string[] Langs = { "en", "fr", "es", "it", "pt", "gr", "ma" };
    static readonly string[] LangNames = { "English", "Français", "Español", "Italiano", "Português", "Deutsch", "中文" };

    /// <summary>Length of the placeholder intro clip, in seconds.</summary>
    public static float IntroLength = 5f;

    public static void Build()
    {
        // Managers copies GameData's sound effects, musics and achievements, so the data must be
        // loaded before it runs.
        GameData.Load();
        // true adds the PassParam object; GameStateController.Start in the Main scene finds it
        // with FindObjectOfType to get the chosen leader or a save name.
        Managers(true);

        var canvas = Go("Canvas");
        Add<Canvas>(canvas);

        // the intro video behind everything; its RawImage stays as the menu's background
        var video = Go("Video", canvas.transform);
        Add<RawImage>(video);
        var vp = Add<VideoPlayer>(video);
        // The clip length comes from IntroLength, which is public and static, so it can be set
        // before Build runs.
        vp.clip = new VideoClip { name = "intro", length = IntroLength };
        var sub = Add<SubtitleDisplayer>(video);
        Set(sub, "Text", Text("Subtitle", video.transform));
        Set(sub, "Text2", Text("Subtitle2", video.transform));

        var intro = Go("Intro", canvas.transform);
        var start = Add<StartPanel>(intro);
        start.logo1 = Image("Logo1", intro.transform);
        start.logo2 = Image("Logo2", intro.transform);
        // Both logos start fully transparent (alpha 0).
        start.logo1.color = start.logo2.color = new Color(1, 1, 1, 0);
        start.vp = vp;
        start.but = Button("Skip", intro.transform);
        // Bar is a child of the canvas, not of Intro, and starts inactive.
        start.Bar = Image("Bar", canvas.transform).gameObject;
        start.Bar.SetActive(false);
        // The menu prefab is built now and handed to StartPanel, which instantiates it once the
        // intro is over.
        start.Menu = MenuPrefab();
    }

    /// <summary>The objects every scene holds: audio, localisation, lifetime statistics (and PassParam in the Menu).</summary>
    public static void Managers(bool passParam)
    {
        var am = Go("AudioManager");
        var audio = Add<AudioManager>(am);
        audio.efxSource = Add<AudioSource>(am);
        audio.musicSource = Add<AudioSource>(am);
        // Only the music source loops; the effects source keeps its default.
        audio.musicSource.loop = true;
        // new List copies GameData's contents, so adding to or removing from the manager's lists
        // leaves GameData's lists unchanged.
        audio.Soundeffect = new List<AudioClip>(GameData.SoundEffects);
        audio.musics = new List<string>(GameData.Musics);

        var lm = Add<LocalizationManager>(Go("LocalizationManager"));
        // Both font assets are created empty and only given names.
        lm.normal = ScriptableObject.CreateInstance<TMP_FontAsset>();
        lm.normal.name = "normal";
        lm.chinois = ScriptableObject.CreateInstance<TMP_FontAsset>();
        lm.chinois.name = "chinois";

        var md = Add<MetaDatas>(Go("MetaDatas"));
        md.achievs = new List<Achievment>(GameData.Achievements);

        // Only the Menu scene passes true.
        if (passParam)
            Add<PassParam>(Go("PassParam"));
    }

    static GameObject ClickBlock()
    {
        var p = Prefab("ClickBlock");
        Add<Image>(p).sprite = Engine.BlankSprite("ClickBlock");
        return p;
    }

    /// <summary>The main menu: StartPanel instantiates it after the intro, ChooseCharac after its back button.</summary>
    static GameObject MenuPrefab()
    {
        var menu = Prefab("Menu");
        var img = Add<Image>(menu);
        img.sprite = Engine.BlankSprite("Menu");
        var quit = Add<seizeneuf>(menu);
        quit.img = img;
        // A single ClickBlock prefab is shared: ContinueGame gets it here, and ChooseCharacPrefab
        // gets it below.
        var clickblock = ClickBlock();

        var ng = Button("NewGame", menu.transform, "ui_newgame");
        var sng = Add<StartNewGame>(ng.gameObject);
        Listen(ng.onClick, sng, "OnClick");
        // StartNewGame starts with an empty ToDestroy list.
        Set(sng, "ToDestroy", new List<GameObject>());

        var cont = Button("Continue", menu.transform, "ui_continue");
        var cg = Add<ContinueGame>(cont.gameObject);
        cg.clickblock = clickblock;
        Listen(cont.onClick, cg, "OnClick");

        var opt = Button("Options", menu.transform, "ui_options");
        var ob = Add<OptionButton>(opt.gameObject);
        // Options and Achievements use the same OptionButton component and differ only in the
        // infoPanel they are given.
        Set(ob, "infoPanel", OptionsPanel());
        Listen(opt.onClick, ob, "OnClick");

        var ach = Button("Achievements", menu.transform, "ui_achievements");
        var ab = Add<OptionButton>(ach.gameObject);
        Set(ab, "infoPanel", AchievementsPanel());
        Listen(ach.onClick, ab, "OnClick");

        var q = Button("Quit", menu.transform, "ui_quit");
        // Quit calls Quit on the seizeneuf component, which also holds the menu's own Image.
        Listen(q.onClick, quit, "Quit");

        // the Facebook SDK's example menus: no scene of the game holds them, so the host offers them here
        var fb = Button("Facebook", menu.transform);
        Text("Text", fb.transform, "Facebook");
        var fbo = Add<OptionButton>(fb.gameObject);
        Set(fbo, "infoPanel", FacebookPanel());
        Listen(fb.onClick, fbo, "OnClick");
        Rows(0.4f, 0.6f, 0.75f, 0.08f, ng, cont, opt, ach, q, fb);

        // The leader choice is built last because it needs the finished menu and the shared
        // clickblock; StartNewGame gets it as ChooseCharac.
        Set(sng, "ChooseCharac", ChooseCharacPrefab(menu, clickblock));
        return menu;
    }

    /// <summary>An info panel root: a backdrop with a title.</summary>
    static GameObject Panel(string name, string titleKey)
    {
        var p = Prefab(name);
        Add<Image>(p).sprite = Engine.BlankSprite(name);
        // The title gets an empty text and titleKey; FacebookPanel passes null as the key.
        At(Text("Title", p.transform, "", titleKey), 0.3f, 0.88f, 0.7f, 0.96f);
        return p;
    }

    /// <summary>Facebook.Unity.Example's menus; each button offered (its label, spaces left out, as name) presses it.</summary>
    static GameObject FacebookPanel()
    {
        var p = Panel("FacebookPanel", null);
        // k picks each menu's column. The left edge is 0.04 + 0.32k and the right edge is 0.32 +
        // 0.32k. k++ increments only after its value is read, so both edges use the same k. This
        // gives 0.04–0.32, 0.36–0.64 and 0.68–0.96.
        int k = 0;
        foreach (var m in new Facebook.Unity.Example.MenuBase[] { Add<Facebook.Unity.Example.AccessTokenMenu>(Go("AccessTokenMenu", p.transform)),
            Add<Facebook.Unity.Example.AppEvents>(Go("AppEvents", p.transform)), Add<Facebook.Unity.Example.AppLinks>(Go("AppLinks", p.transform)) })
        {
            foreach (string label in m.Offered)
            {
                // The object's name drops the spaces, but Press is given the full label.
                var b = Button(label.Replace(" ", ""), m.transform);
                Text("Text", b.transform, label);
                Listen(b.onClick, m, "Press", label);
            }
            // Status is created after the buttons, so it is the menu's last child and comes last
            // in the Rows stack below.
            var gui = Add<MenuGui>(m.gameObject);
            gui.menu = m;
            gui.text = Text("Status", m.transform);
            At(m, 0.04f + 0.32f * k, 0.12f, 0.32f + 0.32f * k++, 0.85f);
            // Cast<Component>() on a Transform yields its child transforms, that is every button
            // plus Status, each given a row 0.1 high.
            Rows(0, 1, 1, 0.1f, m.transform.Cast<Component>().ToArray());
        }
        CloseButton(p);
        return p;
    }

    /// <summary>The panel's last child: a Close button that destroys the panel.</summary>
    static void CloseButton(GameObject p)
    {
        var close = At(Button("Close", p.transform, "ui_close"), 0.4f, 0.02f, 0.6f, 0.09f);
        // The Destroy component is added to the panel itself, so the Close button removes the
        // whole panel.
        Listen(close.onClick, Add<Destroy>(p), "Destoy");
    }

    /// <summary>Options: sound, tutorial, difficulty (ChangeDifName) and language (LaguageManager).</summary>
    static GameObject OptionsPanel()
    {
        var p = Panel("OptionsPanel", "ui_options");
        var o = Add<Options>(p);
        o.music = Toggle("Music", p.transform, "ui_music");
        o.musicval = Slider("MusicVolume", p.transform, 0, 1, false);
        o.effect = Toggle("Effects", p.transform, "ui_effects");
        o.effectval = Slider("EffectsVolume", p.transform, 0, 1, false);
        o.tuto = Toggle("Tutorial", p.transform, "ui_tutorial");
        Rows(0.05f, 0.3f, 0.85f, 0.1f, o.music, o.musicval, o.effect, o.effectval, o.tuto);

        var dif = At(Go("Difficulty", p.transform), 0.35f, 0.35f, 0.6f, 0.85f);
        var difTitle = Text("DifficultyTitle", dif.transform, "", "ui_difficulty");
        // All three difficulty toggles share this ToggleGroup, so only one of them can be on at a
        // time.
        var grp = Add<ToggleGroup>(dif);
        var cd = Add<ChangeDifName>(dif);
        cd.tg1 = Toggle("Easy", dif.transform, "Easy");
        cd.tg2 = Toggle("Medium", dif.transform, "Medium");
        cd.tg3 = Toggle("Hard", dif.transform, "Hard");
        cd.tg1.group = cd.tg2.group = cd.tg3.group = grp;
        cd.tm = Text("DifficultyName", dif.transform);
        Rows(0, 1, 1, 0.2f, difTitle, cd.tg1, cd.tg2, cd.tg3, cd.tm);

        var lang = At(Go("LanguagePanel", p.transform), 0.65f, 0.1f, 0.95f, 0.85f);
        var lm = Add<LaguageManager>(lang);
        // child 0: the button showing the chosen language's flag; it opens the list again
        lm.main = At(Button("Language", lang.transform, "ui_language"), 0, 0.9f, 1, 1);
        var list = At(Go("LanguageList", lang.transform), 0, 0, 1, 0.88f);
        lm.parent = list;
        // The language button reactivates the list with SetActive(true).
        Listen(lm.main.onClick, list, "SetActive", true);
        lm.langs = new List<string>(Langs);
        lm.buts = new List<Button>();
        for (int i = 0; i < Langs.Length; i++)
        {
            var b = Button("Lang_" + Langs[i], list.transform);
            Image("Flag", b.transform).sprite = Engine.BlankSprite("flag_" + Langs[i]);
            Text("Text", b.transform, LangNames[i]);
            lm.buts.Add(b);
        }
        // Each language button is 1/7 of the list's height with the seven entries of Langs.
        Rows(0, 1, 1, 1f / Langs.Length, lm.buts.ToArray());
        CloseButton(p);
        return p;
    }

    static GameObject AchievementsPanel()
    {
        var p = Panel("AchievementsPanel", "ui_achievements");
        var ap = Add<AchievmentPanel>(p);
        ap.parent = Go("List", p.transform).transform;

        // The achievement row is a separate template (Icon, Title, Text) handed to AchievmentPanel
        // as gbtc, not a child of the panel.
        var row = Engine.NewPrefab("Achievement");
        Image("Icon", row.transform);
        Text("Title", row.transform);
        Text("Text", row.transform);
        ap.gbtc = row;
        ap.spinter = Engine.BlankSprite("secret");
        // The Locked template is an image with a localized text; AchievmentPanel gets it as
        // imagefilter.
        var filter = Engine.NewPrefab("Locked");
        Add<Image>(filter).sprite = Engine.BlankSprite("Locked");
        Text("Text", filter.transform, "", "ui_locked");
        ap.imagefilter = filter;
        CloseButton(p);
        return p;
    }

    /// <summary>Leader choice: six leader buttons side by side; "main" (the detail) takes the place of the chosen one.</summary>
    static GameObject ChooseCharacPrefab(GameObject menu, GameObject clickblock)
    {
        var p = Prefab("ChooseCharac");
        var cc = Add<ChooseCharac>(p);
        Add<MiniSituationManager>(p).AllEvents = new List<SitCard>(GameData.SitCards);
        cc.leaders = new List<Leader>(GameData.Leaders);
        cc.mainmenu = menu;
        cc.clickblock = clickblock;

        var row = At(Go("Leaders", p.transform), 0.02f, 0.2f, 0.98f, 0.95f);
        Add<HorizontalLayoutGroup>(row);
        cc.boutons = new List<Button>();
        cc.noms = new List<TextMeshProUGUI>();
        cc.imgleads = new List<Image>();
        // Six leader buttons are built; the names, faces and buttons lists stay index-aligned
        // because each pass adds one entry to each.
        for (int i = 0; i < 6; i++)
        {
            var b = Button("Leader" + i, row.transform);
            Add<LayoutElement>(b.gameObject);
            cc.imgleads.Add(Image("Face", b.transform));
            cc.noms.Add(At(Text("Name", b.transform), 0, 0, 1, 0.15f));
            cc.boutons.Add(b);
        }

        // the detail, among the leader buttons
        var main = Go("Detail", row.transform, false);
        Add<LayoutElement>(main);
        Add<HorizontalLayoutGroup>(main);
        cc.main = main.transform;
        var left = Go("Left", main.transform);
        cc.mainleft = left.GetComponent<RectTransform>();
        var frame = Image("Frame", left.transform);
        cc.Custom = Button("Portrait", frame.transform);
        var right = Go("Right", main.transform);
        cc.mainright = right.GetComponent<RectTransform>();
        cc.logo = At(Image("Logo", right.transform), 0.05f, 0.85f, 0.3f, 0.98f);
        cc.nametxt = At(Text("LeaderName", right.transform), 0.35f, 0.85f, 1, 0.98f);
        cc.race = At(Text("Race", right.transform), 0.05f, 0.75f, 1, 0.85f);
        cc.desc = At(Text("Description", right.transform), 0.05f, 0.5f, 1, 0.75f);
        cc.sitimage = At(Image("Situation", right.transform), 0.05f, 0.3f, 0.3f, 0.5f);
        cc.tmp = At(Text("SituationText", right.transform), 0.35f, 0.3f, 1, 0.5f);
        cc.Choose = At(Button("Choose", right.transform, "ui_choose"), 0.05f, 0.05f, 0.45f, 0.2f);
        var close = At(Button("Close", right.transform, "ui_close"), 0.55f, 0.05f, 0.95f, 0.2f);
        // Close (inside Detail) calls DoClose, while Back below calls Destoy on the same
        // ChooseCharac.
        Listen(close.onClick, cc, "DoClose");

        cc.Backbutton = At(Button("Back", p.transform, "ui_back"), 0.02f, 0.03f, 0.15f, 0.15f);
        Listen(cc.Backbutton.onClick, cc, "Destoy");

        // The gray backdrop is a template stored in ChooseCharac's graypanel field by name.
        var gray = Engine.NewPrefab("Gray");
        Add<Image>(gray).sprite = Engine.BlankSprite("Gray");
        Set(cc, "graypanel", gray);
        return p;
    }
}
