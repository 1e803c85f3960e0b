using System.Collections.Generic;
using System.Linq;
using Coffee.UIExtensions;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 24 (tutorial), 27 (Facebook example menus) and 28 (UI helpers and effects), played through
/// the scenes the host builds with the typed commands.
/// </summary>
public class TutoAndHelpersTests
{
    static GameObject Find(string name) => Commands.Find(name);

    static T Get<T>(string name) where T : Component => Commands.Find(name).GetComponent<T>();

    static float Alpha(string name) => Get<Image>(name).color.a;

    [Fact]
    public void TutorialRunsItsStepsInOrderToTheEndAndOffStartsNone()
    {
        using var h = new Harness();
        h.SkipIntro();
        h.Run("click NewGame", "wait 1", "click Leader0", "wait 1", "click Choose");

        // 1: the robot slides in from the left, then drops away with its bubble
        float x0 = Find("TutoRobot").transform.localPosition.x;
        h.Wait(1);
        Assert.True(Find("TutoRobot").transform.localPosition.x > x0 + 100);
        Assert.Contains("Welcome! In 100 days the planets elect a chancellor.\n[TutoNext]", h.Screen());
        float y0 = Find("TutoRobot").transform.localPosition.y;
        h.Run("click TutoNext");
        Assert.Null(Find("TutoBubble"));
        h.Wait(0.5f);
        Assert.True(Find("TutoRobot").transform.localPosition.y < y0 - 300);
        h.Wait(1);

        // 2: the current sector's copy opens the sector; its highlight blinks
        Assert.Contains("[Spiral_Orion(Clone)] Orion sector Aurelia Thalassa Ossium Zephyra Cindral\nThis is the galaxy map. Click a sector to zoom in.", h.Screen());
        float a0 = Alpha("TutoLighter(Clone)");
        h.Wait(0.3f);
        Assert.NotEqual(a0, Alpha("TutoLighter(Clone)"));
        Assert.InRange(Alpha("TutoLighter(Clone)"), 0.2f, 1f);
        Assert.DoesNotContain("[TutoNext]", h.Screen()); // only the robot, the text and the dirty tricks offer Next
        h.Run("click Spiral_Orion(Clone)", "wait 1");
        Assert.Contains("[Planet1]", h.Screen());

        // 3-6: the planet, its page slider (one page on), the conference, how to answer
        Assert.Contains("[Planet1(Clone)]\nClick a planet to see it and travel there.", h.Screen());
        h.Run("click Planet1(Clone)", "wait 1");
        Assert.Contains("[FuckingSlider] = 0", h.Screen());
        Assert.Contains("[FuckingSlider(Clone)]\nMatch a planet's stance on five topics to lead it.", h.Screen());
        h.Run("click FuckingSlider(Clone)", "wait 1");
        Assert.Contains("[FuckingSlider] = 1", h.Screen());
        Assert.Contains("[Conference(Clone)] Press conference\nConferences, ads and fundraising win planets over.", h.Screen());
        h.Run("click Conference(Clone)", "wait 2");
        Assert.Contains("1/6", h.Screen());
        Assert.Contains("Drag the card onto Yes, No or the joker.", h.Screen());

        // 7: the card's copy, under a bigger highlight that follows it; the first answer hides the step
        h.Run("click TutoNext", "wait 1");
        Assert.Equal(Find("Dragger(Clone)").transform.position, Find("TutoLighterBig(Clone)").transform.position);
        Assert.InRange(Find("TutoLighterBig(Clone)").transform.localScale.x, 1.05f, 1.25f);
        h.Run("drag Dragger(Clone) Oui", "wait 2");
        Assert.Contains("2/6", h.Screen());
        Assert.DoesNotContain("[TutoNext]", h.Screen());
        for (int i = 0; i < 5; i++)
            h.Run("click Oui", "wait 2");

        // 8-9: after the conference a situation card, then the advisors' copies (one opens the analyst's warning), the dirty tricks
        Assert.Contains("[CardPanelSit(Clone)]", h.Screen());
        Assert.Contains("[Analyste(Clone)] Analyst", h.Screen());
        Assert.Contains("\nAdvisors help: analyst, geopolitician, diplomat.", h.Screen());
        Assert.DoesNotContain("[TutoNext]", h.Screen());
        // the cards and panels opened during the tutorial stay under its steps' shade until it ends
        Assert.Equal("CardPanelSit(Clone) is covered by TutoShade", h.Run("click CardPanelSit(Clone)"));
        h.Run("click Analyste(Clone)", "wait 1");
        Assert.Contains("[CardPanel(Clone)] Unavailable Analyst: not available yet.", h.Screen());
        Assert.Contains("[Stratege(Clone)] Dirty tricks\nDirty tricks hurt rivals. Don't get caught!", h.Screen());
        h.Run("click TutoNext", "wait 1");

        // 10-11: the news, then end of turn
        Assert.Contains("[Gotojournalnoir(Clone)] Info\nNews", h.Screen());
        h.Run("click Gotojournalnoir(Clone)", "wait 2");
        Assert.Contains("[CloseInfo]", h.Screen());
        Assert.Contains("[EndTurn(Clone)] End turn\nEnd your turn to pass a day. Lead the most planets on day 0!", h.Screen());
        var gs = GameStateController.Instance;
        int day = gs.Timeingame - 1;
        h.Run("click EndTurn(Clone)", "wait 2");
        Assert.Equal(day, gs.Timeingame);

        // 12-13: back twice to the galaxy map; the tutorial ends and the analyst is open
        h.Run("click Back(Clone)", "wait 1");
        Assert.Contains("[Planet1]", h.Screen());
        h.Run("click Back(Clone)", "wait 2");
        Assert.Contains("[Spiral_Orion] Orion sector", h.Screen());
        Assert.DoesNotContain("[TutoNext]", h.Screen());
        Assert.Null(Object.FindObjectOfType<TutoManager>());
        h.Run("click CloseInfo", "click CardPanel(Clone)", "click CardPanelSit(Clone)", "click Analyste", "wait 1");
        Assert.Contains("[CloseAnalyst]", h.Screen());
        h.Run("click CloseAnalyst", "click Menu", "click SaveAndQuit", "wait 2");
        Assert.True(System.IO.File.Exists(System.IO.Path.Combine(h.Folder, "xmlsave.xml")));

        // with the option off, no tutorial starts
        h.Restart();
        h.SkipIntro();
        h.Run("click Options", "click Tutorial", "click Close");
        h.StartGame(0);
        h.Wait(2);
        Assert.Null(Object.FindObjectOfType<TutoManager>());
        Assert.DoesNotContain("[TutoNext]", h.Screen());
    }

    [Fact]
    public void FacebookMenusAnswerThroughTheStandIn()
    {
        using var h = new Harness();
        FB.LoggedEvents.Clear();
        h.SkipIntro();
        h.Run("click Facebook");
        Assert.Contains("[RefreshAccessToken] Refresh Access Token\nReady\n[LogFBAppEvent] Log FB App Event\nReady\n[GetAppLink] Get App Link\nReady\n[Close]", h.Screen());

        h.Run("click RefreshAccessToken", "click LogFBAppEvent", "click GetAppLink");
        string none = "Error - Check log for details / Error Response: / Facebook is not available here";
        Assert.Contains("[RefreshAccessToken] Refresh Access Token\n" + none + "\n[LogFBAppEvent] Log FB App Event\nLogged FB.AppEvent\n[GetAppLink] Get App Link\n" + none, h.Screen());
        var e = Assert.Single(FB.LoggedEvents);
        Assert.Equal("fb_mobile_achievement_unlocked", e.Name);
        Assert.Null(e.ValueToSum);
        Assert.Equal(new Dictionary<string, object> { { "fb_description", "Clicked 'Log AppEvent' button" } }, e.Parameters);
        // the deferred app link goes through FB.Mobile: not offered off mobile
        Assert.StartsWith("no such object on screen", h.Run("click FetchDeferredAppLink"));
    }

    /// <summary>
    /// Each helper where the scenes put it, over frames (RoBot, DestroyRobot and Clignote2 are the
    /// tutorial's, checked by its test).
    /// </summary>
    [Fact]
    public void UiHelpersDoTheirEffectsInTheScenes()
    {
        using var h = new Harness();
        h.Run("wait 10", "click Skip");
        // seizeneuf: the main menu fills in over a second
        Assert.InRange(Get<Image>("Menu(Clone)").fillAmount, 0.01f, 0.99f);
        h.Wait(1);
        Assert.Equal(1, Get<Image>("Menu(Clone)").fillAmount);
        // Destroy: a panel's Close button removes it (the tutorial switched off on the way)
        h.Run("click Options", "click Tutorial", "click Close");
        Assert.Null(Find("OptionsPanel(Clone)"));
        h.StartGame(0);

        // LightScript, Rotate: the light breathes, the galaxy turns at 30 degrees a second
        float range = Get<Light>("Lumiere").range, angle = Find("Galaxie").transform.localEulerAngles.z;
        h.Wait(1);
        Assert.InRange(Get<Light>("Lumiere").range, 15, 25);
        Assert.NotEqual(range, Get<Light>("Lumiere").range);
        Assert.Equal(30, (angle - Find("Galaxie").transform.localEulerAngles.z + 360) % 360, 0);
        // AnimBtnCons: the advisor buttons' shine sweeps
        float shine = Get<ShinyEffectForUGUI>("Analyste").location;
        h.Wait(0.3f);
        Assert.NotEqual(shine, Get<ShinyEffectForUGUI>("Analyste").location);
        // OnHover: the tooltip while the pointer is over the button
        h.Run("hover Analyste");
        Assert.Equal("Analyst", Get<TextMeshProUGUI>("TooltipText").text);
        h.Run("leave Analyste");
        Assert.Null(Find("Tooltip"));

        // ActiveCopy: the backdrop shows with the sector view; AlphaButton: planets hit-tested at alpha 0.5
        h.Run("click Spiral_Orion");
        Assert.NotNull(Find("SectorBackdrop"));
        Assert.Equal(0.5f, Get<Image>("Planet2").alphaHitTestMinimumThreshold);
        // UnderPanel: the travel panel's mask and lines come a frame later, lines reaching the planet
        h.Run("click Planet2", "wait 0.2");
        Assert.True(Get<Image>("UnderMask").enabled);
        Assert.True(((RectTransform)Find("Line1").transform).sizeDelta.y > 0);
        h.Run("click CloseTravel");
        // RaycastMask: a click on the galaxy backdrop zooms out
        h.Run("click Galaxie");
        Assert.Null(Find("SectorBackdrop"));
        Assert.Contains("[Spiral_Orion]", h.Screen());

        // MoveAnimpla: the planet scan sweeps up
        h.Run("click Spiral_Orion", "click Planet1", "wait 1");
        float scan = ((RectTransform)Find("PlanetScan").transform).anchorMin.y;
        h.Wait(0.3f);
        Assert.NotEqual(scan, ((RectTransform)Find("PlanetScan").transform).anchorMin.y);

        // Above, UILigthscript, Rotate: while blocked days pass the click block is on top, filling and spinning
        h.Run("click Fundraising");
        Get<Button>("LargeFundraiser").Press();
        Engine.Frame();
        var block = Find("ClickBlock").transform;
        Assert.Equal(block.parent.childCount - 1, block.GetSiblingIndex());
        var fill = Get<Image>("LoadingFill");
        float fill0 = fill.fillAmount, spin0 = Find("Spinner").transform.localEulerAngles.z;
        Engine.Frame();
        Assert.True(fill.fillAmount > fill0);
        Assert.NotEqual(spin0, block.Find("Spinner").localEulerAngles.z);
        h.Run("wait 1", "click CloseFundraising");

        // MinSize: the conference answers share one size, capped at the smallest that fits
        h.Run("click Conference", "wait 1");
        var labels = new[] { "Oui", "Non", "NSPP" }.Select(n => Find(n).transform.Find("Text").GetComponent<TextMeshProUGUI>()).ToList();
        Assert.Single(labels.Select(l => l.fontSize).Distinct());
        Assert.All(labels, l => Assert.Equal(l.fontSizeMax, l.fontSize));
        for (int i = 0; i < 6; i++)
            h.Run("click Oui", "wait 2");

        // AnimConseiller: the analyst (open after five days) slides in and grows
        h.Run("click CardPanelSit(Clone)", "click EndTurn", "wait 1", "click EventCardPanel(Clone)", "click Analyste");
        float slide = Find("AnalystPanel(Clone)").transform.localPosition.x;
        Assert.True(slide > 0);
        h.Wait(1);
        Assert.Equal(0, Find("AnalystPanel(Clone)").transform.localPosition.x);
        Assert.Equal(Vector3.one, Find("AnalystPanelContent").transform.localScale);
        h.Run("click CloseAnalyst");

        // SmartLayoutGroup: the leader grid's square cells fit the screen (1920 x 1080, 3 x 2)
        h.Run("click Leaders");
        Assert.Equal(new Vector2(540, 540), Get<GridLayoutGroup>("LeaderButtons").cellSize);

        // SevenSpot (no script calls it): the top bar's slots take texts, an empty one hides
        Get<SevenSpot>("ZTop").PutStuff(new List<string> { "Days", "", "Money", "9", "1", "2", "3" }, null);
        Assert.Null(Find("Day"));
        Assert.Equal("Money", Get<TextMeshProUGUI>("MoneyLabel").text);
    }
}
