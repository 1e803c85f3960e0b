/*
 * Fills an analyst panel from the player state held by GameStateController. With analyst turns
 * left it shows their count, with negative tune it shows a no-money message, and otherwise it
 * shows a buy button priced by the active event cards. A click takes the price from tune, sets
 * analyst to 15, calls PutPer, then reruns Upd, which redraws the panel in its count view.
 * DoDestroy lets a UI event remove the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

//destined to link the two different analyst object spoted through the game
public class Analyste : MonoBehaviour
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
        Debug.Log(GameStateController.Instance.perso.analyst);
        // A positive analyst count is checked first, so the count view wins even when tune is
        // negative.
        if (GameStateController.Instance.perso.analyst>0)
        {
            main.text = LocalizationManager.instance.GetLocalizedValue("obtentionanalyste", main) + " " + GameStateController.Instance.perso.analyst.ToString() + " " + LocalizationManager.instance.GetLocalizedValue("utilisationanalyste", null);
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
            main.text = LocalizationManager.instance.GetLocalizedValue("explicationutilisationanalyste", main);
            string buttonlocal = LocalizationManager.instance.GetLocalizedValue("analyste_commande", btntxt);
            // Base price is 10000: a doubling event makes it 20000, otherwise a reduction event
            // gives FloorToInt(10000*0.8)=8000; doubling is tested first, so with both events
            // active the price is 20000.
            int tune = 10000;
            if (EventCardManager.instance.doublepricecons())
            {
                tune *= 2;
            }
            else if (EventCardManager.instance.reductioncons())
            {
                tune = Mathf.FloorToInt(tune * 0.8f);
            }
            // The price is only written in when the localized text holds the {price} placeholder;
            // otherwise the text is shown as fetched.
            if (buttonlocal.Contains("{price}"))
            {
                buttonlocal = buttonlocal.Replace("{price}",tune.ToString());
            }
            btntxt.text = buttonlocal;
            // Listeners run in the order added: pay, grant 15 analyst turns, PutPer, then Upd,
            // which now sees analyst above zero and hides the button; each lambda uses the tune
            // value computed in this call.
            bouton.onClick.AddListener(delegate { GameStateController.Instance.perso.tune -= tune; });//putana of tunes
            bouton.onClick.AddListener(delegate { GameStateController.Instance.perso.analyst = 15; });//wooo analyst is here for the region center secteur
            bouton.onClick.AddListener(delegate { GameStateController.Instance.PutPer(); });
            bouton.onClick.AddListener(delegate { Upd(); });//use existing part to make it application-friendly and not a one shot reward
        }
        
        
    }
    public void DoDestroy()
    {
        Destroy(gameObject);//garbage finally found a real use
    }
}
