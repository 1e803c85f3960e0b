/*
 * Offers three fundraising choices on the active player's current planet, with prices shown in
 * localized button texts. PutListeners rebinds the buttons and writes the prices when the planet's
 * dayleveeblock is zero or less; otherwise it destroys the panel. Each choice adds money to the
 * player, may block the player for extra days, advances time, raises the planet's levee count and
 * calls PutListeners again. That final call redraws the lower prices or closes the panel.
 * OnDestroy brings back the PlaneteView elements however the panel is closed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LeveeFond : MonoBehaviour
{

    #region Variables

    [SerializeField] private Button btn1;
    [SerializeField] private Button btn2;
    [SerializeField] private Button btn3;

    [SerializeField] private TextMeshProUGUI tmp1;
    [SerializeField] private TextMeshProUGUI tmp2;
    [SerializeField] private TextMeshProUGUI tmp3;

    #endregion



    #region Methods

    public void PutListeners()
    {
        Player perso = GameStateController.Instance.perso;
        Planete pla = perso.currentPlanet;
        if(pla.pd.dayleveeblock <= 0)
        {

            // Clearing first matters because PutListeners runs again after every choice; stacked
            // listeners would pay out several times per click.
            btn1.onClick.RemoveAllListeners();
            btn2.onClick.RemoveAllListeners();
            btn3.onClick.RemoveAllListeners();

            btn1.onClick.AddListener(() => { Petite(pla, perso); });
            btn2.onClick.AddListener(() => { Moyenne(pla, perso); });
            btn3.onClick.AddListener(() => { Grande(pla, perso); });

            // The stat at index 4 adds 10% per positive point or 5% per negative point: 3 gives
            // 1.3 and -2 gives 0.9.
            float pourcentage = 1;
            if (pla.race.LeaderStatsinit[4] > 0) pourcentage += 0.1f * pla.race.LeaderStatsinit[4];
            else pourcentage += 0.05f * pla.race.LeaderStatsinit[4];
            // Each earlier levee removes a quarter: with stat 3 and two levees, 1.3 × 0.5 = 0.65.
            // From four levees on, the factor is 0 and every price is 0.
            pourcentage *= Mathf.Max(0, (1 - 0.25f * pla.pd.nblevees));

            // With 0.65 this gives 650, 1625 and 3250; these figures must match the formulas in
            // Petite, Moyenne and Grande.
            int a = Mathf.FloorToInt(pourcentage * 1000);
            int b = Mathf.FloorToInt(pourcentage * 2500);
            int c = Mathf.FloorToInt(pourcentage * 5000);

            // Only the shown price is doubled here; the flag is used up when a choice is made.
            if (perso.pd.doublenextlevee)
            {
                a = 2 * a;
                b = 2 * b;
                c = 2 * c;
            }

            string so1 = LocalizationManager.instance.GetLocalizedValue("levee_fonds_pontes", tmp1);
            string so2 = LocalizationManager.instance.GetLocalizedValue("levee_fonds_lobby", tmp2);
            string so3 = LocalizationManager.instance.GetLocalizedValue("levee_fonds_industrie", tmp3);
            // The localized strings are expected to contain a {price} placeholder.
            so1 = so1.Replace("{price}", a + "");
            so2 = so2.Replace("{price}", b + "");
            so3 = so3.Replace("{price}", c + "");

            tmp1.text = so1;
            tmp2.text = so2;
            tmp3.text = so3;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The smallest choice uses the same multiplier as the display and blocks no days. Paying the
    /// base twice and clearing the flag means only one levee is doubled.
    /// </summary>
    private void Petite(Planete pla, Player perso)
    {
        float pourcentage = 1;
        if (pla.race.LeaderStatsinit[4] > 0) pourcentage += 0.1f * pla.race.LeaderStatsinit[4];
        else pourcentage += 0.05f * pla.race.LeaderStatsinit[4];
        pourcentage *= Mathf.Max(0, (1 - 0.25f * pla.pd.nblevees));

        perso.tune += Mathf.FloorToInt(pourcentage * 1000);
        if (perso.pd.doublenextlevee)
        {
            perso.tune += Mathf.FloorToInt(pourcentage * 1000);
            perso.pd.doublenextlevee = false;
        }

        // Time passes before the count rises. PutListeners then rereads dayleveeblock and shows
        // prices for the new count or closes the panel.
        GameStateController.Instance.TimePasses();
        pla.pd.nblevees++;
        PutListeners();

    }
    private void Moyenne(Planete pla, Player perso)
    {
        float pourcentage = 1;
        if (pla.race.LeaderStatsinit[4] > 0) pourcentage += 0.1f * pla.race.LeaderStatsinit[4];
        else pourcentage += 0.05f * pla.race.LeaderStatsinit[4];
        pourcentage *= Mathf.Max(0, (1 - 0.25f * pla.pd.nblevees));

        perso.tune += Mathf.FloorToInt(pourcentage * 2500);
        // The middle choice also blocks the player for two more days.
        perso.dayblock += 2;
        if (perso.pd.doublenextlevee)
        {
            perso.tune += Mathf.FloorToInt(pourcentage * 2500);
            perso.pd.doublenextlevee = false;
        }

        GameStateController.Instance.TimePasses();
        pla.pd.nblevees++;
        PutListeners();

    }
    private void Grande(Planete pla, Player perso)
    {
        float pourcentage = 1;
        if (pla.race.LeaderStatsinit[4] > 0) pourcentage += 0.1f * pla.race.LeaderStatsinit[4];
        else pourcentage += 0.05f * pla.race.LeaderStatsinit[4];
        pourcentage *= Mathf.Max(0, (1 - 0.25f * pla.pd.nblevees));

        perso.tune += Mathf.FloorToInt(pourcentage * 5000);
        // The largest choice blocks the player for three more days.
        perso.dayblock += 3;
        if (perso.pd.doublenextlevee)
        {
            perso.tune += Mathf.FloorToInt(pourcentage * 5000);
            perso.pd.doublenextlevee = false;
        }

        GameStateController.Instance.TimePasses();
        pla.pd.nblevees++;
        PutListeners();

    }
    public void DoDestroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// This also runs when PutListeners destroys the panel. It restores the PlaneteView parts if a
    /// PlaneteView exists.
    /// </summary>
    private void OnDestroy()
    {
        if (FindObjectOfType<PlaneteView>() != null)
        {
            FindObjectOfType<PlaneteView>().main.SetActive(true);
            FindObjectOfType<PlaneteView>().buttonparent.SetActive(true);
            FindObjectOfType<PlaneteView>().close.SetActive(true);
            FindObjectOfType<PlaneteView>().sld.gameObject.SetActive(true); ;
        }
    }

    #endregion
}
