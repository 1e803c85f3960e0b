/*
 * Shows a panel for a paid action and its state, reading and writing the player record `perso`
 * held by `GameStateController`. `Start` calls `Upd` once, and `Upd` picks one of three states: a
 * positive `perso.geopol`, a negative `perso.tune`, or an offer with a priced button. Clicking
 * that button runs three listeners in the order added. They subtract the price, set `geopol` to
 * 15, then call `Upd` again, which now lands in the first branch and hides the button.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;
using System;

public class Geopolitique : MonoBehaviour
{
    public Button bouton;
    public TextMeshProUGUI main;
    public TextMeshProUGUI btntxt;
    private static UnityAction hc;

    // Start is called before the first frame update
    void Start()
    {
        Upd();
    }
    void Upd()
    {
        if (GameStateController.Instance.perso.geopol > 0)
        {
            main.text = LocalizationManager.instance.GetLocalizedValue("obtentiongeopoliticien", main) + " " +
                GameStateController.Instance.perso.geopol.ToString() + " " + LocalizationManager.instance.GetLocalizedValue("utilisationgeopoliticien", null);
            bouton.gameObject.SetActive(false);
        }
        else if (GameStateController.Instance.perso.tune < 0)
        {
            main.text = LocalizationManager.instance.GetLocalizedValue("pasdetune", main);
            bouton.gameObject.SetActive(false);
        }
        else
        {
            bouton.gameObject.SetActive(true);
            main.text = LocalizationManager.instance.GetLocalizedValue("explicationutilisationgeopol", main);

            string w = LocalizationManager.instance.GetLocalizedValue("geopo_commande", btntxt);
            // The base price is 20000. A doubling event gives 40000, otherwise a reduction event
            // gives `FloorToInt(0.8 * 20000)` = 16000. Doubling wins if both apply.
            int tune = 20000;
            if (EventCardManager.instance.doublepricecons())
            {
                tune = 2 * tune; 
            }
            else if(EventCardManager.instance.reductioncons())
            {
                tune = Mathf.FloorToInt(0.8f * tune);
            }

            if (w.Contains("{price}"))
            {
                w = w.Replace("{price}", tune.ToString());
            }
            btntxt.text = w;

            // Each lambda captures the local `tune`, so the charge uses the price computed in this
            // call of `Upd`.
            bouton.onClick.AddListener(() =>
            {
                
                GameStateController.Instance.perso.tune -= tune;
            });
            bouton.onClick.AddListener(() =>
            {
                GameStateController.Instance.perso.geopol = 15;
            });
            bouton.onClick.AddListener(() =>
            {
                Upd();
            });
            return;
        }

    }

    public void DoDestroy()
    {
        Destroy(gameObject);
    }
}
