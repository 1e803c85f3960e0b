/*
 * Fills a diplomate panel the same way the analyst panel does. With diplomate turns left it shows
 * their count and the number of locked planets, with negative tune it shows the no-money message,
 * and otherwise it shows a buy button. A click takes the price, sets diplomate to 20 and reruns
 * Upd to redraw the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//integrates unsued side cards "diplomate" in the game
public class Diplomate : MonoBehaviour
{
    public Button bouton;
    public TextMeshProUGUI main;
    public TextMeshProUGUI btntxt;

    private void Start()
    {
        Upd();
    }
    void Upd()
    {
        // perso is the reference the diplomate listener below writes to, so the click changes the
        // shared player state.
        Player perso = GameStateController.Instance.perso;
        if (GameStateController.Instance.perso.diplomate>0)
        {
            // The message puts the diplomate count and lockedplanetes.Count between three
            // localized pieces, joined by spaces.
            main.text = LocalizationManager.instance.GetLocalizedValue("obtentiondipomate", main) + " " + perso.diplomate.ToString() + " " + LocalizationManager.instance.GetLocalizedValue("utilisationdipomate", null)+" "+ perso.lockedplanetes.Count + " " + LocalizationManager.instance.GetLocalizedValue("utilisationdipomate2", null);
            bouton.gameObject.SetActive(false);
        }
        else if (GameStateController.Instance.perso.tune<0)
        {
            main.text = LocalizationManager.instance.GetLocalizedValue("pasdetune", main);
            bouton.gameObject.SetActive(false);
        }
        else
        {
            bouton.gameObject.SetActive(true);
            // Base price is 30000: doubled to 60000, or reduced to FloorToInt(30000*0.8)=24000;
            // doubling is tested first.
            int tune = 30000;
            main.text = LocalizationManager.instance.GetLocalizedValue("explicationutilisationdipomate", main);
            string buttonlocal = LocalizationManager.instance.GetLocalizedValue("diplomate_commande", btntxt);
            if (EventCardManager.instance.doublepricecons())
            {
                tune *= 2;
            }
            else if (EventCardManager.instance.reductioncons())
            {
                tune = Mathf.FloorToInt(tune * 0.8f);
            }
            if (buttonlocal.Contains("{price}"))
            {
                buttonlocal = buttonlocal.Replace("{price}", tune.ToString());
            }
            btntxt.text = buttonlocal;
            // Listeners run in order: pay, set diplomate to 20, then Upd, which takes the count
            // branch and hides the button.
            bouton.onClick.AddListener(delegate { GameStateController.Instance.perso.tune -= tune; });
            bouton.onClick.AddListener(delegate { perso.diplomate=20; });//wooow
            bouton.onClick.AddListener(delegate { Upd(); });
        }
        
    }
    public void DoDestroy()
    {
        Destroy(gameObject);
    }
}
