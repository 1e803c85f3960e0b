/*
 * Lets the player set up and launch an ad campaign on the current planet: a slider picks direction
 * and length, and five toggles pick which stats it touches. Start wires the slider and toggles to
 * RoundMe, which snaps the slider to a legal value, prints the price and previews the stat change.
 * Go charges money, applies the change, advances time and refreshes the planet view. KickedOut
 * then closes the panel once clicks are unblocked and ads on the planet are blocked, and OnDestroy
 * brings back the planet view controls that PlaneteView.DoCom hid.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Pub : MonoBehaviour
{
    [SerializeField]
    private Button btn1;
    public Slider sd;
    public TextMeshProUGUI txt;
    public TextMeshProUGUI nb;
    /// <summary>
    /// Must hold at least five toggles; RoundMe and Go read indices 0 to 4, one per stat slot
    /// passed to LeaderStats.
    /// </summary>
    public List<Toggle> tgs;
    public LeaderStatMono lsd;
    private Player perso;
    private Planete pla;
    // Start is called before the first frame update
    void Start()
    {
        nb.text = string.Empty;
        perso = GameStateController.Instance.perso;
        pla = perso.currentPlanet;
        sd.onValueChanged.RemoveAllListeners();
        sd.onValueChanged.AddListener(RoundMe);
        foreach (Toggle tg in tgs)
        {
            tg.onValueChanged.RemoveAllListeners();
            tg.onValueChanged.AddListener(RoundMe2);
        }
        lsd.Create(pla.AllLeadersview[perso.ld.number], pla.Personnalview);

        // Initial pass so the price text and preview exist before any input; RoundMe ignores its
        // argument and reads sd.value.
        RoundMe(1);
    }

    private void RoundMe2(bool bl)
    {
        RoundMe(1);
    }
    public void RoundMe(float f)
    {
        // Each past campaign on this planet adds 20% to the price, and comreduc cuts the total by
        // 30%. Example: nbcom 2 gives 1.4, with comreduc 0.98, so a 3-day campaign shows
        // floor(4000 × 0.98) = 3920.
        float costplus = 1 + 0.2f * pla.pd.nbcom;
        if (GameStateController.Instance.perso.pd.comreduc)
        {
            costplus = 0.7f * costplus;
        }

        // The slider is snapped to one of six values, ±1, ±3 or ±6, meaning 1, 2 or 3 days at a
        // base of 2000, 3000 or 4000; the sign decides whether stats go up or down. Setting
        // sd.value fires onValueChanged again, but each snapped value falls in its own band, so
        // the second pass writes the same text and stops.
        if (sd.value < -4.5f)
        {
            sd.value = -6;
            string s = Mathf.FloorToInt(4000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                // A pending free campaign shows a price of zero; the flag is only cleared in Go.
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 3 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
        }
        else if (sd.value < -2)
        {
            string s = Mathf.FloorToInt(3000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 2 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
            sd.value = -3;

        }
        else if (sd.value < 0)
        {
            string s = Mathf.FloorToInt(2000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 1 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
            sd.value = -1;
        }
        else if (sd.value < 2)
        {
            string s = Mathf.FloorToInt(2000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 1 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
            sd.value = 1;

        }
        else if (sd.value < 4.5)
        {
            string s = Mathf.FloorToInt(3000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 2 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
            sd.value = 3;
        }
        else
        {
            string s = Mathf.FloorToInt(4000 * costplus).ToString();
            if (GameStateController.Instance.perso.pd.nextcomfree)
            {
                s = " 0 ";
            }
            txt.text = LocalizationManager.instance.GetLocalizedValue("campagnecommerciale", txt) + " 3 " + LocalizationManager.instance.GetLocalizedValue("jourscampagne", null) + " " + s + " " + LocalizationManager.instance.GetLocalizedValue("creditcampagne", null);
            sd.value = 6;
        }
        // One entry per toggle: ticked ones get the snapped slider value, doubled when the player
        // has an analyst, and the rest get 0. Example: slider -3 with an analyst gives -6 on each
        // ticked stat.
        List<int> sts = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            if (tgs[i].isOn)
            {
                if (perso.analyst > 0)
                {
                    sts.Add(2 * Mathf.FloorToInt(sd.value));
                    // Every ticked entry gets the same amount, so nb shows it once; it is left
                    // unchanged when nothing is ticked.
                    nb.text = (sd.value * 2).ToString();
                }
                else
                {
                    sts.Add(Mathf.FloorToInt(sd.value));
                    nb.text = (sd.value).ToString();
                }

            }
            else
                sts.Add(0);
        }
        // Preview only: the summed stats are displayed against the current leader view but not
        // stored.
        lsd.ShowEffect(GameStateController.Instance.SumStats(pla.AllLeadersview[perso.ld.number], new LeaderStats(sts)), pla.AllLeadersview[perso.ld.number]);
    }

    public void Go()
    {
        float costplus = 1 + 0.2f * pla.pd.nbcom;
        if (GameStateController.Instance.perso.pd.comreduc)
        {
            costplus = 0.7f * costplus;
        }
        int dayb = 0;
        // Abs gives both directions the same price and day count; a free campaign skips payment
        // entirely instead of reducing it.
        if (Mathf.Abs(sd.value) == 6)
        {
            if (perso.pd.nextcomfree)
            {
                perso.pd.nextcomfree = false;

            }
            else
            {
                perso.tune -= Mathf.FloorToInt(costplus * 4000);
            }
            dayb = 3;

        }
        else if (Mathf.Abs(sd.value) == 3)
        {
            if (perso.pd.nextcomfree)
            {
                perso.pd.nextcomfree = false;
            }
            else
            {
                perso.tune -= Mathf.FloorToInt(costplus * 3000);
            }
            dayb = 2;

        }
        else if (Mathf.Abs(sd.value) == 1)
        {
            if (perso.pd.nextcomfree)
            {
                perso.pd.nextcomfree = false;
            }
            else
            {
                perso.tune -= Mathf.FloorToInt(costplus * 2000);
            }
            dayb = 1;
        }

        // Builds the same list as the preview in RoundMe, so the applied change matches what was
        // shown.
        List<int> sts = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            if (tgs[i].isOn)
            {
                if (perso.analyst > 0)
                {
                    sts.Add(2 * Mathf.FloorToInt(sd.value));
                }
                else
                {
                    sts.Add(Mathf.FloorToInt(sd.value));
                }

            }
            else
                sts.Add(0);
        }
        // Incremented after charging, so this campaign is billed at the old rate and the RoundMe
        // call below shows the next, higher price.
        pla.pd.nbcom++;
        pla.AllLeadersview[perso.ld.number] = GameStateController.Instance.SumStats(pla.AllLeadersview[perso.ld.number], new LeaderStats(sts));
        lsd.Create(pla.AllLeadersview[perso.ld.number], pla.Personnalview);
        // The player is tied up for 1 to 3 days depending on campaign length.
        perso.dayblock += dayb;
        RoundMe(sd.value);
        GameStateController.Instance.TimePasses();
        if (FindObjectOfType<PlaneteView>() != null)
        {
            FindObjectOfType<PlaneteView>().SliderChange();
            FindObjectOfType<RankingOnPlanete>().PutPer(GameStateController.Instance.perso.currentPlanet);

        }
        // Waits for the time advance to finish before deciding whether the panel may stay open.
        StartCoroutine(KickedOut());
    }
    public IEnumerator KickedOut()
    {
        // Polls once per frame while clickblock is active.
        while (GameStateController.Instance.clickblock.gameObject.activeSelf)
        {
            yield return null;
        }
        // The panel stays open for another campaign unless ads on this planet are now blocked.
        if (pla.pd.daypubblock > 0)
        {
            Destroy(gameObject);
        }
    }

    public void DoDestroy()
    {
        Debug.Log("ici");
        Destroy(gameObject);

    }
    /// <summary>
    /// Runs whichever way the panel is destroyed, so the planet view controls hidden when it opened
    /// always come back.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("la");
        if (FindObjectOfType<PlaneteView>() != null)
        {
            FindObjectOfType<PlaneteView>().main.SetActive(true);
            FindObjectOfType<PlaneteView>().buttonparent.SetActive(true);
            FindObjectOfType<PlaneteView>().close.SetActive(true);
            FindObjectOfType<PlaneteView>().sld.gameObject.SetActive(true);
        }
    }
}
