/*
 * Runs a panel of six paid hostile actions that the player can aim at another player, plus static
 * versions of the same actions for AI attackers. Opening the panel refreshes the shared price
 * table, labels the buttons and shows each action's price and its chance of getting caught. Each
 * button opens a target chooser and passes it the action's index. Each action takes money, adds
 * infamy, then rolls the raised infamy, scaled by event and personal modifiers, against a 0–99
 * draw. A catch blocks the attacker for that action's sanction days; otherwise the target takes
 * the effect. Index i means the same action in every table, button and method.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BadPanel : MonoBehaviour
{
    /// <summary>
    /// Prefab instantiated as a child of this panel each time an action button is clicked; its
    /// ChooseTarget component receives the action index and this panel.
    /// </summary>
    public GameObject PanelCibles;
    /// <summary>
    /// Six buttons wired in OnEnable in the order Probleme, Debat, Accident,
    /// DiffamationSectorielle, Diffamation, Catastrophe; percentages, costs and the three tables
    /// below follow the same index order.
    /// </summary>
    public List<Button> Actions;
    public Infamie infamie;
    /// <summary>
    /// Prefab shown instead of this panel when the player's money is negative.
    /// </summary>
    public GameObject cardpanel;
    /// <summary>
    /// Cached in OnEnable only after the money check, so it stays unset on the path where the panel
    /// destroys itself.
    /// </summary>
    private GameStateController csg;
    /// <summary>
    /// Per-action fill images showing the chance of being caught, set in UpdateTxt as a fraction
    /// from 0 to 1.
    /// </summary>
    public List<Image> percentages;
    public List<TextMeshProUGUI> costs;
    /// <summary>
    /// Current money cost per action. Because it is static, the AI methods pay whatever prices the
    /// last opened panel set, or the base prices if no panel has opened yet.
    /// </summary>
    static List<int> couts = new List<int>
    {
        { 3000 },
        { 5000 },
        { 10000 },
        { 20000 },
        { 30000 },
        { 40000 }
    };
    /// <summary>
    /// Static initializers run in textual order, so this copy is taken after couts is filled and
    /// keeps the undiscounted prices that OnEnable restores from.
    /// </summary>
    static readonly List<int> basecouts = new List<int>(couts);
    /// <summary>
    /// Infamy that each action adds to the attacker before the catch roll, whatever the outcome.
    /// </summary>
    static List<int> infamicosts = new List<int>
    {
        { 5 },
        { 10 },
        { 15 },
        { 20 },
        { 30 },
        { 40 }
    };
    /// <summary>
    /// Days written to a caught attacker's dayblock, also shown in the player's message.
    /// </summary>
    static List<int> sanctions = new List<int>
    {
        { 3 },
        { 5 },
        { 10 },
        { 15 },
        { 20 },
        { 30 }

    };

    private void OnEnable()
    {
        // With negative money, a card panel with the localized message is placed on the first
        // Canvas found and this panel removes itself before any button is wired.
        if (GameStateController.Instance.perso.tune < 0)
        {

            GameObject go = Instantiate(cardpanel, GameObject.FindObjectOfType<Canvas>().transform);
            CardPanel cpanel = go.GetComponent<CardPanel>();
            cpanel.titre.text = string.Empty;
            cpanel.main.text = LocalizationManager.instance.GetLocalizedValue("pasdetune", cpanel.main);
            Destroy(gameObject);
            return;

        }
        csg = GameStateController.Instance;
        infamie.gameObject.SetActive(true);
        // The gauge shows the attacker's current infamy and is refreshed again after every action.
        infamie.PutValue(csg.perso.infamie);
        // The price tables are static and shared by every panel instance, so each opening sets them
        // from the base prices: 20% off while the card in play cuts them, the base prices otherwise.
        // Flooring after the 0.8 factor keeps prices whole: 3000 becomes 2400, 30000 becomes 24000.
        for (int i = 0; i < 6; i++)
        {
            couts[i] = EventCardManager.instance.reductioncons() ? Mathf.FloorToInt(0.8f * basecouts[i]) : basecouts[i];
        }

        // Each listener only passes its action index on to a fresh target chooser; the effect
        // itself is applied later by the matching public Do method.
        Actions[0].onClick.AddListener(() => { Probleme(); });
        Actions[1].onClick.AddListener(() => { Debat(); });
        Actions[2].onClick.AddListener(() => { Accident(); });
        Actions[3].onClick.AddListener(() => { DiffamationSectorielle(); });
        Actions[4].onClick.AddListener(() => { Diffamation(); });
        Actions[5].onClick.AddListener(() => { Catastrophe(); });
        Actions[0].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("pbtech", Actions[0].GetComponentInChildren<TextMeshProUGUI>());
        Actions[1].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("debathouleu", Actions[1].GetComponentInChildren<TextMeshProUGUI>());
        Actions[2].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("accidentmalen", Actions[2].GetComponentInChildren<TextMeshProUGUI>());
        Actions[3].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("diffamationsectorielle", Actions[3].GetComponentInChildren<TextMeshProUGUI>());
        Actions[4].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("campagnediffamation", Actions[4].GetComponentInChildren<TextMeshProUGUI>());
        Actions[5].GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue("catainopinee", Actions[5].GetComponentInChildren<TextMeshProUGUI>());
        UpdateTxt();
    }

    /// <summary>
    /// Shows, for each action, the odds the catch roll would use if that action were taken now:
    /// current infamy plus the action's infamy cost, times the same modifier the Do methods
    /// compute. Example: infamy 20 and Debat's 10 with no modifier gives 30, so the fill is 0.30.
    /// Infamy 50 with Catastrophe's 40 and the 1.25 factor gives 112.5, capped at 100, so the bar
    /// is full.
    /// </summary>
    private void UpdateTxt()
    {
        // Modifiers multiply: 1.25 under the event check, 0.5 with reducinfamie, and 0.625 with
        // both. The same block is repeated in every Do method and must match it for the bars to
        // show the real odds.
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        for (int i = 0; i < 6; i++)
        {
            // Flooring before dividing by 100 makes the bar move in whole-percent steps.
            percentages[i].fillAmount = (Mathf.Floor(Mathf.Min(multiphasard * (infamicosts[i] + csg.perso.infamie), 100))) / 100;
            costs[i].text = couts[i].ToString();
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, giving 0..99. A per of 30 catches on
    /// draws 0..29, which is 30 of 100; a per of 100 or more always catches, and 0 or less never
    /// does.
    /// </summary>
    private static bool CheckIfCaught(float per)
    {
        int i = Random.Range(0, 100);
        if (i < per)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Each of the six handlers opens a new target chooser under this panel; they differ only in
    /// the action index they pass.
    /// </summary>
    private void Probleme()
    {
        GameObject pcbis = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pcbis.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(0, this);
    }
    private void Debat()
    {
        GameObject pbdeba = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pbdeba.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(1, this);
    }
    private void Accident()
    {
        GameObject pcbis = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pcbis.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(2, this);
    }
    private void DiffamationSectorielle()
    {
        GameObject pcbis = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pcbis.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(3, this);
    }
    private void Diffamation()
    {
        GameObject pcbis = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pcbis.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(4, this);
    }
    private void Catastrophe()
    {
        GameObject pcbis = Instantiate(PanelCibles, transform);
        ChooseTarget ct = pcbis.GetComponent<ChooseTarget>();
        ct.ChoosePlayer(5, this);
    }

    /// <summary>
    /// Player-side action 0. Money and infamy are charged before the roll, so the roll uses the
    /// raised infamy: with 20 infamy this action rolls against 25 times the modifier. On success
    /// the target's crewreb flag is set.
    /// </summary>
    public void DoProbleme(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[0];
        perso.infamie += infamicosts[0];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }
        // On a catch, the attacker is blocked for sanctions[0] days and a message panel is shown,
        // whose button is then made to advance time and close this panel.
        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerpbtech", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[0];

			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[0] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			// Find looks up the info panel by its clone name, so it must already exist when this
			// runs; if it doesn't, Find returns null and GetComponent throws. The two listeners
			// run in the order added: time passes first, then this panel is destroyed.
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
            GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subipbtech", null), play, 1);
            // The done-flags list is copied, one flag is set, and the new list is assigned back,
            // so the stored list is replaced rather than edited in place.
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[0] = true;
            MetaDatas.instance.coupsbasfait = a;
            play.crewreb = true;
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subipbtech", null));
        }

        // After either outcome, the odds bars and the infamy gauge are refreshed to the new
        // infamy, with PutPer called in between.
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }
    /// <summary>
    /// Action 1. On success, the target's views on its current planet move 3 points on all five
    /// axes, away from the planet's own views (see ModifyVision). Both outcomes also update
    /// MetaDatas counters.
    /// </summary>
    public void DoDebat(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[1];
        perso.infamie += infamicosts[1];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }
        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            // A catch here also counts a failure and adds the sanction days to the running
            // dayinjail total.
            MetaDatas.instance.coupsbasrate++;
            MetaDatas.instance.dayinjail += sanctions[1];
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdebathoul", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[1];
			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[1] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            MetaDatas.instance.coupsbasreussi++;
            ModifyVision(play, play.currentPlanet, 3, false);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidebathoul", null) + " (" + LocalizationManager.instance.GetLocalizedValue(play.currentPlanet.name, null) + ").", play, 1);
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[1] = true;
            MetaDatas.instance.coupsbasfait = a;
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subidebathoul", null) +" (" + LocalizationManager.instance.GetLocalizedValue(play.currentPlanet.name, null) + ").");
        }
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }
    /// <summary>
    /// Action 2. Success blocks the target for a fixed 10 days instead of touching any views.
    /// </summary>
    public void DoAccident(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[2];
        perso.infamie += infamicosts[2];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

		if (CheckIfCaught(multiphasard * perso.infamie))
		{
            MetaDatas.instance.coupsbasrate++;
            MetaDatas.instance.dayinjail += sanctions[2];
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayeraccident", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[2];
			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[2] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            MetaDatas.instance.coupsbasreussi++;
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[2] = true;
            MetaDatas.instance.coupsbasfait = a;
            // Here the target, not the attacker, receives the block.
            play.dayblock = 10;
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subiaccident", null));
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subiaccident", null), play, 1);
        }
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }
    /// <summary>
    /// Action 3. Success shifts the target's views by 1 on all five axes on every planet of the
    /// sector that holds its current planet.
    /// </summary>
    public void DoDiffamationSectorielle(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[3];
        perso.infamie += infamicosts[3];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            MetaDatas.instance.coupsbasrate++;
            MetaDatas.instance.dayinjail += sanctions[3];
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdiffamsect", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[3];
			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[3] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            MetaDatas.instance.coupsbasreussi++;
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[3] = true;
            MetaDatas.instance.coupsbasfait = a;
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidiffamsect", null), play, 1);
            foreach (int planint in play.currentPlanet.secteur.Planetes)
            {
                // Sector lists hold indices into the map's planet list, not planets themselves.
                Planete plan = GameStateController.Instance.map.planetes[planint];
                ModifyVision(play, plan, 1, false);

            }
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subidiffamsect", null));
        }
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }
    /// <summary>
    /// Action 4. Success reaches every planet on the map, but with stop true it moves only the
    /// Ecolo and Economie views, by 1.
    /// </summary>
    public void DoDiffamation(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[4];
        perso.infamie += infamicosts[4];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            MetaDatas.instance.coupsbasrate++;
            MetaDatas.instance.dayinjail += sanctions[4];
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdiffam", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[4];
			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[4] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            MetaDatas.instance.coupsbasreussi++;
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[4] = true;
            MetaDatas.instance.coupsbasfait = a;
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidiffam",null), play, 1);
            foreach (Planete plan in GameStateController.Instance.map.planetes)
            {
                ModifyVision(play, plan, 1, true);
            }
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subidiffam", null));
        }
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }
    /// <summary>
    /// Action 5, the most expensive. Success blocks the target for 20 days; a caught attacker is
    /// blocked for 30.
    /// </summary>
    public void DoCatastrophe(Player play)
    {
		Player perso = csg.perso;
        perso.tune -= couts[5];
        perso.infamie += infamicosts[5];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (GameStateController.Instance.perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayercatastr", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[5];
			csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue("prissurlefait2", null) + " " + sanctions[5] + " " + LocalizationManager.instance.GetLocalizedValue("joursprison", null));
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { csg.TimePasses(); });
			GameObject.Find("Fastinfo(Clone)").GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
            MetaDatas.instance.coupsbasrate++;
            MetaDatas.instance.dayinjail += sanctions[5];
            AudioManager.instance.PlaySingle(14);
        }
        else
        {
            AudioManager.instance.PlaySingle(12);
            MetaDatas.instance.coupsbasreussi++;
            List<bool> a = new List<bool>(MetaDatas.instance.coupsbasfait);
            a[5] = true;
            MetaDatas.instance.coupsbasfait = a;
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subicatastr", null), play, 1);
            play.dayblock = 20;
            csg.ShowPanel(LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("subicatastr", null));
        }
        UpdateTxt();
        GameStateController.Instance.PutPer();
        infamie.PutValue(perso.infamie);
    }

    /// <summary>
    /// Static counterparts for an AI attacker perso: the same costs, infamy, modifier and roll as
    /// the panel methods, but with no panel, no listeners and no infamy gauge. They return true
    /// when the action lands and false when the attacker is caught.
    /// </summary>
    public static bool DoProblemeIA(Player play, Player perso)
    {
        perso.tune -= couts[0];
        perso.infamie += infamicosts[0];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        // Here reducinfamie comes from the attacker itself. Example: infamy 40 after this action
        // with reducinfamie rolls against 20, a 20% chance.
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }
        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerpbtech", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[0];
            // These counters change only when the target is not AI: coupsbasesquive on a catch,
            // coupsbassubis on success.
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            // The success sound differs from the panel versions, and no sound plays on a catch.
            AudioManager.instance.PlaySingle(13);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subipbtech", null), play, 1);
            play.crewreb = true;
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            return true;
        }
    }
    /// <summary>
    /// AI form of action 1: the target's views on its current planet shift by 3 on all axes.
    /// </summary>
    public static bool DoDebatIA(Player play, Player perso)
    {
        perso.tune -= couts[1];
        perso.infamie += infamicosts[1];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }
        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdebathoul", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[1];
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            AudioManager.instance.PlaySingle(13);
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            ModifyVision(play, play.currentPlanet, 3, false);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidebathoul", null) + LocalizationManager.instance.GetLocalizedValue(play.currentPlanet.name, null), play, 1);
            return true;
        }
    }
    /// <summary>
    /// AI form of action 2: the target is blocked for 10 days, and a caught attacker is also
    /// blocked for sanctions[2], which is 10.
    /// </summary>
    public static bool DoAccidentIA(Player play, Player perso)
    {
        perso.tune -= couts[2];
        perso.infamie += infamicosts[2];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayeraccident", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[2];
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            AudioManager.instance.PlaySingle(13);
            play.dayblock = 10;
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subiaccident", null), play, 1);
            return true;
        }
    }
    /// <summary>
    /// AI form of action 3: a sector-wide 1-point shift on all axes.
    /// </summary>
    public static bool DoDiffamationSectorielleIA(Player play, Player perso)
    {
        perso.tune -= couts[3];
        perso.infamie += infamicosts[3];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdiffamsect", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[3];
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            AudioManager.instance.PlaySingle(13);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidiffamsect", null), play, 1);
            foreach (int planint in play.currentPlanet.secteur.Planetes)
            {
                Planete plan = GameStateController.Instance.map.planetes[planint];
                ModifyVision(play, plan, 1, false);

            }
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            return true;
        }
    }
    /// <summary>
    /// AI form of action 4: a map-wide 1-point shift on Ecolo and Economie only.
    /// </summary>
    public static bool DoDiffamationIA(Player play, Player perso)
    {
        perso.tune -= couts[4];
        perso.infamie += infamicosts[4];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayerdiffam", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[4];
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            AudioManager.instance.PlaySingle(13);
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subidiffam", null), play, 1);
            foreach (Planete plan in GameStateController.Instance.map.planetes)
            {
                ModifyVision(play, plan, 1, true);
            }
            return true;
        }
    }
    /// <summary>
    /// AI form of action 5: the target is blocked for 20 days, and a caught attacker for
    /// sanctions[5], which is 30.
    /// </summary>
    public static bool DoCatastropheIA(Player play, Player perso)
    {
        perso.tune -= couts[5];
        perso.infamie += infamicosts[5];
        float multiphasard = 1;
        if (EventCardManager.instance.blakimpact())
        {
            multiphasard = 1.25f * multiphasard;
        }
        if (perso.pd.reducinfamie)
        {
            multiphasard = 0.5f * multiphasard;
        }

        if (CheckIfCaught(multiphasard * perso.infamie))
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("essayercatastr", null) + " " + LocalizationManager.instance.GetLocalizedValue(play.ld.name, null) + " " + LocalizationManager.instance.GetLocalizedValue("prissurlefait", null),perso,2);
            perso.dayblock = sanctions[5];
            if (!play.ia)
            {
                MetaDatas.instance.coupsbasesquive++;
            }
            return false;
        }
        else
        {
            AudioManager.instance.PlaySingle(13);
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue("subicatastr", null), play, 1);
            play.dayblock = 20;
            if (!play.ia)
            {
                MetaDatas.instance.coupsbassubis++;
            }
            return true;
        }
    }

    /// <summary>
    /// Public so that other code can close the panel; otherwise it closes through the info button
    /// after a catch, or on negative money.
    /// </summary>
    public void DoDestroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Pushes leader pl's view of planet pla further from the planet's own view by i on each axis:
    /// a view above the planet's moves up, and a view equal to or below it moves down. Example with
    /// i of 3: an Ecolo view of 6 against the planet's 4 becomes 9, and 4 against 4 becomes 1. No
    /// bound is applied here.
    /// </summary>
    public static void ModifyVision(Player pl, Planete pla, int i, bool stop)
    {
        // The leader's view is picked by ld.number, so that number must be a valid index into
        // AllLeadersview.
        if (pla.AllLeadersview[pl.ld.number].Ecolo > pla.Personnalview.Ecolo)
        {
            pla.AllLeadersview[pl.ld.number].Ecolo += i;
        }
        else
        {
            pla.AllLeadersview[pl.ld.number].Ecolo -= i;
        }
        if (pla.AllLeadersview[pl.ld.number].Economie > pla.Personnalview.Economie)
        {
            pla.AllLeadersview[pl.ld.number].Economie += i;
        }
        else
        {
            pla.AllLeadersview[pl.ld.number].Economie -= i;
        }
        // Religion, Techno and Secu are skipped when stop is true, which DoDiffamation and
        // DoDiffamationIA use for their map-wide effect.
        if (!stop)
        {

            if (pla.AllLeadersview[pl.ld.number].Religion > pla.Personnalview.Religion)
            {
                pla.AllLeadersview[pl.ld.number].Religion += i;
            }
            else
            {
                pla.AllLeadersview[pl.ld.number].Religion -= i;
            }

            if (pla.AllLeadersview[pl.ld.number].Techno > pla.Personnalview.Techno)
            {
                pla.AllLeadersview[pl.ld.number].Techno += i;
            }
            else
            {
                pla.AllLeadersview[pl.ld.number].Techno -= i;
            }

            if (pla.AllLeadersview[pl.ld.number].Secu > pla.Personnalview.Secu)
            {
                pla.AllLeadersview[pl.ld.number].Secu += i;
            }
            else
            {
                pla.AllLeadersview[pl.ld.number].Secu -= i;
            }
        }
    }
}
