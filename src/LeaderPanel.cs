/*
 * Fills a leader panel with one button per player from GameStateController, hides the unused
 * buttons up to the sixth, and opens on the first player. PutPerso shows a player's name, portrait
 * and home planet type. It then rebuilds a list of entries from FluxStock whose tag matches the
 * leader number, showing at most the last ten, newest first. The spawned entries are kept in
 * ToDestroy, so each call clears the previous player's entries before adding new ones.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;

public class LeaderPanel : MonoBehaviour
{

    public List<Button> buts;
    public Image back;
    public Image mainImage;
    public TextMeshProUGUI nom;
    public TextMeshProUGUI pltext;
    public TextMeshProUGUI tunetxt;

    public GameObject flux;
    public Transform parentflux1;
    public Transform parentflux2;

    public Button Trackingbut;

    /// <summary>
    /// Rows spawned by the last PutPerso call, destroyed on the next call.
    /// </summary>
    private List<GameObject> ToDestroy = new List<GameObject>();

    public Infamie infm;

    private void OnEnable()
    {
        List<Player> persos = GameStateController.Instance.AllPlayers;
        for (int i = 0; i < persos.Count; i++)
        {
            // The loop variable i is shared by every lambda, so without this copy each button
            // would read persos[persos.Count] when clicked.
            int j = i;
            buts[i].onClick.RemoveAllListeners();
            buts[i].onClick.AddListener(() => { PutPerso(persos[j]); });
            // Index 1 is the second Image found searching from the button itself downward, so the
            // portrait must sit below one other Image.
            buts[i].GetComponentsInChildren<Image>()[1].sprite = persos[j].ld.sprite;
            // Menuborders gives anchors as min x, min y, max x, max y; the zero sizeDelta set
            // below makes the portrait fill exactly that anchor box.
            buts[i].GetComponentsInChildren<Image>()[1].rectTransform.anchorMin = new Vector2(persos[j].ld.Menuborders[0], persos[j].ld.Menuborders[1]);
            buts[i].GetComponentsInChildren<Image>()[1].rectTransform.anchorMax = new Vector2(persos[j].ld.Menuborders[2], persos[j].ld.Menuborders[3]);
            buts[i].GetComponentsInChildren<Image>()[1].rectTransform.sizeDelta = new Vector2(0, 0);
        }
        // buts must hold at least six buttons.
        for (int i = persos.Count; i < 6; i++)
        {
            buts[i].onClick.RemoveAllListeners();
            buts[i].gameObject.SetActive(false);
        }
        // Requires at least one player.
        PutPerso(persos[0]);
    }

    public void PutPerso(Player perso)
    {
        nom.text = LocalizationManager.instance.GetLocalizedValue(perso.name, nom);
        mainImage.sprite = perso.ld.sprite;
        // Uses the first planet whose race matches the leader's; ElementAt(0) throws if none
        // matches.
        pltext.text = LocalizationManager.instance.GetLocalizedValue(GameStateController.Instance.map.planetes.Where(p => p.race == perso.ld.race).ElementAt(0).type.name, pltext);
        foreach (GameObject go in ToDestroy) { Destroy(go); }
        ToDestroy.Clear();

        List<Flux> ff = FluxStock.Instance.touslesflux.Where(p => (int)p.tag == perso.ld.number).ToList();
        // With 15 matches i runs 14 down to 5, giving ten rows; with 3 it runs 2, 1, 0.
        for (int i = ff.Count - 1; i >= 0 && i >= ff.Count - 10; i--)
        {
            
            GameObject go = Instantiate(flux, parentflux1);
            go.GetComponentInChildren<TextMeshProUGUI>().text = ff[i].text;
            ToDestroy.Add(go);
        }
    }



    public void DoDestroy()
    {
        Destroy(gameObject);
    }

}
