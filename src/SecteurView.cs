/*
 * Shows one sector's planets as buttons. PutSector stores the sector, makes sure a companion
 * overlay exists on each planet button, and wires each button by its index. The player's current
 * planet opens the planet view and shows the player's leader logo in a corner chosen by the
 * button's position. Every other planet hides its companion and opens the move panel for that
 * planet. If gs has no player, the view hides itself and reactivates the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecteurView : MonoBehaviour
{
    public GameStateController gs;

    public List<Button> buts;
    public Map map;
    public GameObject comp;
    public Sector sec;
    public List<PlaneteCompagnon> Companions = new List<PlaneteCompagnon>();

    public void PutSector(Sector sec2)
    {
        sec = sec2;
        // This local map hides the serialized field, and the listeners below capture this local
        // taken from gs.
        Map map = gs.map;
        Player player = gs.perso;

        if (player == null)
        {
            gameObject.SetActive(false);
            GameStateController.Instance.map.gameObject.SetActive(true);
        }
        else
        {
            UpdateCompanions();
            int c = 0;
            // buts and Companions are indexed by each planet's position c in sec.Planetes, so both
            // need at least as many entries as the sector has planets.
            foreach (int p in sec.Planetes)
            {
                // Copies c into t so that each listener captures its own index, not the final
                // value of c.
                int t = c;
                {
                    gameObject.name = LocalizationManager.instance.GetLocalizedValue(sec.key, null);
                    buts[t].gameObject.SetActive(true);
                    // Old listeners are removed so that calling PutSector again on the same
                    // buttons does not stack handlers.
                    buts[t].onClick.RemoveAllListeners();
                    if (player.currentPlanetint == p)
                    {
                        buts[t].onClick.AddListener(() =>
                        { map.planeteview.SetActive(true); });
                        Companions[t].GetComponent<Image>().enabled = true;
                        Companions[t].leaderimg.enabled = true;
                        Companions[t].leaderimg.sprite = GameStateController.Instance.perso.ld.logoactif;

                        // The button's anchor centre in normalized parent space; its quadrant
                        // decides which corner gets the logo.
                        var rotatetransform = (buts[t].transform.GetComponent<RectTransform>().anchorMax + buts[t].transform.GetComponent<RectTransform>().anchorMin) / 2;

                        var logosize = GameStateController.Instance.imglogo.rectTransform.rect.size;
                        // Half the logo size as a fraction of the button width; for example, a
                        // 40-unit logo on a 200-unit button gives 0.1.
                        logosize = 0.5f * logosize / buts[t].transform.GetComponent<RectTransform>().rect.width;

                        // The logo goes to the corner facing the parent's centre: bottom-left
                        // buttons get top-right (0.9 plus offset) and top-right buttons get
                        // bottom-left. anchorMin equals anchorMax, so the logo is point-anchored
                        // and sized by sizeDelta.
                        if (rotatetransform.x < 0.5f && rotatetransform.y < 0.5f)
                        {
                            Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMax = new Vector2((0.9f + logosize.x), (0.9f + logosize.y));
                            Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMin = new Vector2((0.9f + logosize.x), (0.9f + logosize.y));
                        }
                        else
                        {
                            if (rotatetransform.x < 0.5f)
                            {
                                Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMax = new Vector2((0.9f + logosize.x), (0.1f - logosize.y));
                                Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMin = new Vector2((0.9f + logosize.x), (0.1f - logosize.y));
                            }
                            else
                            {
                                if (rotatetransform.y < 0.5f)
                                {
                                    Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMax = new Vector2((0.1f - logosize.x), (0.9f + logosize.y));
                                    Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMin = new Vector2((0.1f - logosize.x), (0.9f + logosize.y));
                                }
                                else
                                {
                                    Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMax = new Vector2((0.1f - logosize.x), (0.1f - logosize.y));
                                    Companions[t].leaderimg.transform.GetComponent<RectTransform>().anchorMin = new Vector2((0.1f - logosize.x), (0.1f - logosize.y));
                                }
                            }
                        }
                        // Size is 1.25 times the reference logo's rect, whatever the button's own
                        // size.
                        Companions[t].leaderimg.transform.GetComponent<RectTransform>().sizeDelta = 1.25f * GameStateController.Instance.imglogo.rectTransform.rect.size;
                    }
                    else
                    {
                        Companions[t].GetComponent<Image>().enabled = false;
                        Companions[t].leaderimg.enabled = false;

                        // p is the foreach variable, which C# captures separately on each
                        // iteration, so each button targets its own planet.
                        buts[t].onClick.AddListener(() =>
                        {
                            gs.perso.PutMovePanel(map.planetes[p], buts[t]);
                        });
                    }
                }
                c++;
            }
        }
    }

    /// <summary>
    /// Creates one companion under each planet button and counter-rotates it by the button's world
    /// z angle so it stays upright; Companions ends up indexed in the same order as buts.
    /// </summary>
    public void PutCompanions()
    {

        var c = 0;
        foreach (int p in sec.Planetes)
        {
            int t = c;
            GameObject butsim = Instantiate(comp, buts[t].transform, false);
            butsim.transform.localEulerAngles = new Vector3(0, 0, -buts[t].transform.eulerAngles.z);
            Companions.Add(butsim.GetComponent<PlaneteCompagnon>());
            c++;
        }
    }

    /// <summary>
    /// Companions are created only when the list is empty, so later calls reuse the existing ones.
    /// </summary>
    public void UpdateCompanions()
    {
        if (Companions.Count == 0)
        {
            PutCompanions();
        }
    }

}
