/*
 * Fills one row of the planet info list. Go sets the row height and the localized name, wires the
 * travel button, picks a leader marker from the score table, and then calls CheckCad to set up the
 * lock button. Travelling destroys the InfoPanel, switches from the planet view to the sector
 * view, shows the planet's sector and, two frames later, opens the move panel for that planet's
 * button. The lock button's look and action depend on other players' locks, the player's diplomate
 * count and how many planets the player already locks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class PlaneteInfo2 : MonoBehaviour
{
    public TextMeshProUGUI nom;
    public Button cadenas;
    public Button GoTo;
    public Image leader;
    public Sprite aleader;
    public Sprite apasleader;
    public Sprite acadenas;
    public Sprite apascadenas;
    public Sprite acadenaspasmoi;
    Planete pla;

    public void Go(Planete pli, float police, float high)
    {
        // Height is set on both the LayoutElement and the RectTransform, so the row gets it
        // whether or not a layout group sizes it.
        GetComponent<LayoutElement>().minHeight = high;
        GetComponent<LayoutElement>().preferredHeight = high;
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, high);
        pla = pli;

        nom.text = LocalizationManager.instance.GetLocalizedValue(pla.name, nom);
        nom.fontSize = police;
        // The player's current planet gets no travel listener; its button is dimmed to 40% alpha
        // instead.
        if (GameStateController.Instance.perso.currentPlanet != pla)
        {
            GoTo.onClick.AddListener(() =>
            {
                Destroy(FindObjectOfType<InfoPanel>().gameObject); GameStateController.Instance.map.planeteview.SetActive(false);
                SecteurDealer a = GameStateController.Instance.map.sectorview.GetComponent<SecteurDealer>();
                a.gameObject.SetActive(true);
                // Finds the button by the planet's position in its sector's Planetes list, the
                // same index SecteurView uses for buts.
                a.PutSector(pla.secteur); GameStateController.Instance.StartCoroutine(PLM(GameStateController.Instance.map.planetes[pla.number], a.current.GetComponent<SecteurView>().buts[pla.secteur.Planetes.IndexOf(pla.number)]));
            });
        }
        else
        {
            GoTo.GetComponent<Image>().color = new Color(1, 1, 1, 0.4f);
        }

        // When PayForjournal returns false, the marker shows the leading entry's leader logo and
        // the threshold comes from Personnalview. When it returns true, the generic aleader sprite
        // is shown and the threshold comes from the race's LeaderStats.
        if (!EventCardManager.instance.PayForjournal())
        {
            var Score = GameStateController.Instance.Score;
            // A logo is shown only if no other entry ties the first entry's value and that value
            // is at or below the threshold. For example, values 3 and 3 give a count of 2, so
            // apasleader is shown.
            if (Score[pla].Where(p => p.Value == Score[pla].First().Value).Count() == 1 && Score[pla].First().Value <= GameStateController.Instance.CompLeaderStats(pla.Personnalview,new LeaderStats(pla.race.LeaderStatsinit)) - GameStateController.Instance.ValuesPla[pla.race.lvl])
            {
                leader.sprite = Score[pla].First().Key.ld.logoactif;
            }
            else
            {
                leader.sprite = apasleader;
            }
        }
        else
        {
            var Score = GameStateController.Instance.Score;
            // The comparison here is strict, so a first value equal to the threshold shows
            // apasleader.
            if (Score[pla].Where(p => p.Value == Score[pla].First().Value).Count() == 1 && Score[pla].First().Value < GameStateController.Instance.CompLeaderStats(new LeaderStats(pla.race.LeaderStats), new LeaderStats(pla.race.LeaderStatsinit)) - GameStateController.Instance.ValuesPla[pla.race.lvl])
            {
                leader.sprite = aleader;
            }
            else
            {
                leader.sprite = apasleader;
            }
        }
        CheckCad();
    }

    /// <summary>
    /// Waits two frames after the sector view is activated and filled before it opens the move
    /// panel.
    /// </summary>
    IEnumerator PLM(Planete tem, Button but)
    {
        yield return null;
        yield return null;
        GameStateController.Instance.perso.PutMovePanel(tem, but);
    }

    /// <summary>
    /// Resets the colour, listeners and enabled state first, so repeated calls neither stack lock
    /// actions nor keep an earlier dim or disable.
    /// </summary>
    public void CheckCad()
    {
        cadenas.GetComponent<Image>().color = new Color(1, 1, 1, 1f);
        cadenas.onClick.RemoveAllListeners();
        cadenas.enabled = true;
        var b = false;
        // A lock by any AI player overrides the player's own state: the button shows
        // acadenaspasmoi and is disabled.
        foreach (Player a in GameStateController.Instance.IAPlayers)
        {
            if (a.lockedplanetes.Contains(pla.number))
            {
                b = true;
            }
        }
        if (b)
        {
            cadenas.GetComponent<Image>().sprite = acadenaspasmoi;
            cadenas.enabled = false;
        }
        else
        {
            // With diplomate above zero, the player can unlock a planet they have locked or lock a
            // new one while holding fewer than 3.
            if (GameStateController.Instance.perso.diplomate > 0)
            {
                if (GameStateController.Instance.perso.lockedplanetes.Contains(pla.number))
                {
                    cadenas.onClick.AddListener(() =>
                    {
                        GameStateController.Instance.perso.DeLockMe(pla);
                    });
                    cadenas.GetComponent<Image>().sprite = acadenas;
                }
                else
                {
                    if (GameStateController.Instance.perso.lockedplanetes.Count < 3)
                    {
                        cadenas.GetComponent<Image>().sprite = apascadenas;
                        cadenas.onClick.AddListener(() =>
                        {
                            GameStateController.Instance.perso.LockMe(pla);
                        });
                    }
                    else
                    {
                        // At 3 locks the button stays enabled but is dimmed to 0.3 alpha and has
                        // no action.
                        cadenas.GetComponent<Image>().sprite = apascadenas;
                        cadenas.GetComponent<Image>().color = new Color(1, 1, 1, 0.3f);
                    }
                }
            }
            else
            {
                // Without diplomate, the button shows the unlocked sprite and is disabled.
                cadenas.GetComponent<Image>().sprite = apascadenas;
                cadenas.enabled = false;
            }
        }
    }
}
