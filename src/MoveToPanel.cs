/*
 * Fills a travel panel for a destination planet with localized titles, a lock status line, colored
 * gauges for the race level and one leader stat, the travel time and cost text, a leader logo and
 * a lock button. PutPlanete does all of this once per panel. It spawns an UnderPanel next to the
 * pressed button and mirrors the panel when that button sits right of center. It then wires Go1
 * and Go2 to open a confirmation panel, start the move or show a card saying there is no fuel, and
 * finally to destroy the spawned objects. CheckCad refreshes the lock state alone, and Kill
 * destroys both objects.
 */
using System.Linq;
using Facebook.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MoveToPanel : MonoBehaviour
{
    
    [SerializeField] private TextMeshProUGUI titre;
    [SerializeField] private TextMeshProUGUI Distance;
    [SerializeField] private TextMeshProUGUI Status;
    [SerializeField] private TextMeshProUGUI DistanceTitle;
    [SerializeField] private TextMeshProUGUI StatusTitle;
    [SerializeField] private Button Go1;
    [SerializeField] private Button Go2;
    [SerializeField] private TextMeshProUGUI titre2;
    [SerializeField] private TextMeshProUGUI txt;
    public GameObject panel;
    public RectTransform main;
    public GameObject UnderPanel;
    public Image leader;
    public Sprite aleader, apasleader;
    public GameObject cardpanel;
    public Image indicl, indicc;
    /// <summary>
    /// Holds the UnderPanel spawned by PutPlanete; Kill and the Go listeners destroy it, so it
    /// stays null until PutPlanete has run.
    /// </summary>
    GameObject up;
    public Button cadenas;
    public GameObject video;
    public Sprite cadenas1, cadenas2;
    
    public void PutPlanete(Planete pl, Planete current, Button but)
    {
        StatusTitle.text=LocalizationManager.instance.GetLocalizedValue("secteurstatut", StatusTitle);
        DistanceTitle.text=LocalizationManager.instance.GetLocalizedValue("secteurduree", DistanceTitle);
        titre.text=LocalizationManager.instance.GetLocalizedValue(pl.type.name, titre);
        // The copy is placed under the first child of the parent's third child and given the
        // button's sibling index number.
        up = Instantiate(UnderPanel, transform.parent.GetChild(2).GetChild(0));
        up.GetComponent<UnderPanel>().PutPlanete(but, main, (pl.number == 19));
        up.transform.SetSiblingIndex(but.transform.GetSiblingIndex());
        RectTransform butRect = (RectTransform)but.transform;
        // True when the button's anchors reach further right of 0.5 than left of it; anchors 0.6
        // to 0.9 give 0.4 against -0.1, so the panel is mirrored.
        if (butRect.anchorMax.x - 0.5f > 0.5f - butRect.anchorMin.x)
        {
            // Reflects the anchors about the center: min 0.1 and max 0.4 become min 0.6 and max
            // 0.9, and a zero sizeDelta makes the rect fill exactly those anchors.
            float b = 1 - main.anchorMin.x;
            float a = 1 - main.anchorMax.x;
            main.anchorMax = new Vector2(b, main.anchorMax.y);
            main.anchorMin = new Vector2(a, main.anchorMin.y);
            main.sizeDelta = new Vector2(0, 0);
            titre.alignment = TextAlignmentOptions.Right;
            
        }
        // Levels 3, 2 and 1 map to green, yellow and orange; every other level, including 0, is
        // red.
        if (pl.race.lvl == 3)
        {
            indicc.color = new Color(111f/256, 207f/256, 46f/256);
        }
        else if (pl.race.lvl ==2 )
        {
            indicc.color  = new Color(229f/256, 218f/256, 42f/256);
        }else if (pl.race.lvl == 1)
        {
            indicc.color = new Color(207f/256, 129f/256, 46f/256);
        }
        else
        {
            indicc.color  = new Color(207f/256, 46f/256, 46f/256);
        }

        // Index 4 of LeaderStatsinit is banded: above 5 green, above 0 yellow, above -5 orange,
        // otherwise red.
        if (pl.race.LeaderStatsinit[4] > 5)
        {
            indicl.color  = new Color(111f/256, 207f/256, 46f/256);
        }
        else if (pl.race.LeaderStatsinit[4] > 0)
        {
            indicl.color  = new Color(229f/256, 218f/256, 42f/256);
        }else if (pl.race.LeaderStatsinit[4] > -5)
        {
            indicl.color  = new Color(207f/256, 129f/256, 46f/256);
        }
        else
        {
            indicl.color  = new Color(207f/256, 46f/256, 46f/256);
        }
        // Maps the stat from -12..10 onto 0..1, so -1 gives 11/22 = 0.5. The level gauge gives 0.3
        // for level 0 and 0.9 for level 3.
        indicl.fillAmount = (float)(pl.race.LeaderStatsinit[4] + 12) / 22;
        indicc.fillAmount = (float)(4 * pl.race.lvl+6) / 20;
        titre2.text = LocalizationManager.instance.GetLocalizedValue("voyagevers", titre2) + " " +
                      LocalizationManager.instance.GetLocalizedValue(pl.name, null);

        CheckCad(pl);
        // A closed planet gets no duration, Go1 is destroyed and no Go2 listener is added, so the
        // travel buttons do nothing.
        if (EventCardManager.instance.isclosedPla(pl.number) == true)
        {
            Distance.text = string.Empty;
            Destroy(Go1.gameObject);
        }
        else
        {
            // Days start at twice the hop count from GetPath, and one day is added for each of the
            // two event penalties. The short-travel flag then forces 1, and hyperdrive removes one
            // with a floor of 1. A neighbor sector with costmove true gives 2*2+1 = 5, or 4 with
            // hyperdrive.
            int co = 2 * GetPath(current, pl);
            if (EventCardManager.instance.costmove())
            {
                co++;
            }
            if(EventCardManager.instance.isclosedSector(GameStateController.Instance.map.sectors.IndexOf(pl.secteur)))
            {
                co++;
            }
            if (GameStateController.Instance.perso.pd.nextravelshort == true)
            {
                co = 1;
            }
            if (GameStateController.Instance.perso.pd.hyperdrive == true)
            {
                co = Mathf.Max(1, co - 1);
            }
            // The quoted cost is co*2000 next to co days, so 4 days reads 8000.
            txt.text = LocalizationManager.instance.GetLocalizedValue("voyagepart1", txt) +
                       LocalizationManager.instance.GetLocalizedValue(pl.name, null) +
                       LocalizationManager.instance.GetLocalizedValue("voyagepart2", null) + " " + (co * 2000).ToString() +
                       " " + LocalizationManager.instance.GetLocalizedValue("voyagepart3", null) + " " + co.ToString() +
                       " " + LocalizationManager.instance.GetLocalizedValue("voyagepart4", null);
            Distance.text = (co).ToString() + " " + LocalizationManager.instance.GetLocalizedValue("voyagejours", Distance);
            Go1.onClick.AddListener(() => { panel.SetActive(true); });
            // With fuel, Go2 plays the video and then starts the move, since listeners run in the
            // order they were added. Without fuel it only shows the card.
            if (GameStateController.Instance.perso.tune > 0)
            {
                Go2.onClick.AddListener(() =>
                {
                    Instantiate(video, FindObjectOfType<Canvas>().transform);
                });
                Go2.onClick.AddListener(()=>{GameStateController.Instance.perso.StartMove(pl);});
                
            }
            else
            {
                Go2.onClick.AddListener(() =>
                {
                    CardPanel c = Instantiate(cardpanel, FindObjectOfType<Canvas>().transform).GetComponent<CardPanel>();
                    c.titre.text = string.Empty;
                    c.main.text = LocalizationManager.instance.GetLocalizedValue("pasdetune", c.main);
                });
            }
            // Go2 always closes this panel, while Go1 opens the confirmation panel and removes
            // only the UnderPanel.
            Go2.onClick.AddListener(() => { Destroy(gameObject); });
            Go1.onClick.AddListener(() => { Destroy(up.gameObject); });
            Go2.onClick.AddListener(() => { Destroy(up.gameObject); });
        }

        var Score = GameStateController.Instance.Score;
            // The logo needs the first entry's value to appear once in Score[pl] and to be no
            // greater than the CompLeaderStats result minus ValuesPla for the race level; a tie or
            // a higher value shows apasleader.
            if (Score[pl].Where(p => (p.Value == Score[pl].First().Value)).Count() == 1)
            {
                if (Score[pl].First().Value <= GameStateController.Instance
                        .CompLeaderStats(pl.Personnalview, new LeaderStats(pl.race.LeaderStatsinit)) -
                    GameStateController.Instance.ValuesPla[pl.race.lvl])
                {
                    leader.sprite = Score[pl].First().Key.ld.logoactif;
                }
                else
                {
                    leader.sprite = apasleader;
                }
            }
            else
            {
                leader.sprite = apasleader;
            }
        
    }
    public void CheckCad(Planete pl)
    {
        // Clearing old handlers lets CheckCad run again without stacking lock and unlock actions.
        cadenas.onClick.RemoveAllListeners();
        bool locked = false;
        if (EventCardManager.instance.isclosedPla(pl.number))
        {
            locked = true;
        }
        // One lock is enough: an event closure or any player's lock marks the planet as locked.
        foreach (var j in GameStateController.Instance.AllPlayers)
        {
            if (j.lockedplanetes.Contains(pl.number))
            {
                locked = true;
            }
        }

        if (locked)
        {
            Status.text = LocalizationManager.instance.GetLocalizedValue("code_lock", Status);
        }
        else
        {
            Status.text = LocalizationManager.instance.GetLocalizedValue("code_no_lock", Status);
        }

        // The button shows only while diplomate is above 0. If the player already locked this
        // planet it unlocks it; otherwise it locks it while the player has fewer than 3 locks, and
        // at 3 or more it is dimmed with no handler.
        if (GameStateController.Instance.perso.diplomate > 0)
        {
            cadenas.gameObject.SetActive(true);
            if (GameStateController.Instance.perso.lockedplanetes.Contains(pl.number))
            {
                cadenas.onClick.AddListener(() =>
                {
                    GameStateController.Instance.perso.DeLockMe(pl);
                });
                cadenas.GetComponent<Image>().sprite = cadenas1;
            }
            else
            {
                if (GameStateController.Instance.perso.lockedplanetes.Count < 3)
                {
                    cadenas.GetComponent<Image>().sprite = cadenas2;
                    cadenas.onClick.AddListener(() =>
                    {
                        GameStateController.Instance.perso.LockMe(pl);
                    });
                }
                else
                {
                    cadenas.GetComponent<Image>().sprite = cadenas2;
                    cadenas.GetComponent<Image>().color = new Color(1f, 1f, 1f, .3f);
                }
            }
        }
        else
        {
            cadenas.gameObject.SetActive(false);
        }
    }

    public void Kill()
    {
        Destroy(up);
        Destroy(gameObject);
    }
    /// <summary>
    /// Gives 1 for the same sector and 2 when the destination's neighbors list the current sector's
    /// number; every other sector counts as 3.
    /// </summary>
    private int GetPath(Planete current, Planete destination)
    {
        if (destination.secteur == current.secteur)
        {
            return 1;
        }

        if (destination.secteur.neighbors.Contains(current.secteur.number))
        {
            return 2;
        }

        return 3;
    }
}
