/*
 * Shows the end screen for a given leader: it starts the end video and fills a ranked table of
 * leader logos and values. Put stores the player/value list and draws six random multipliers, then
 * calls ShowStats. ShowStats sets a localized heading for the current statnb and writes the
 * entries from ComputeDatas into imgs and txts in order. Plus and Moins cycle statnb through five
 * statistics, each rebuilt from the stored list or from GameStateController data. Quit loads the
 * Menu scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro; 
using UnityEngine.UI; 
using UnityEngine.SceneManagement;

public class EndPanel : MonoBehaviour
{
    public Image logo; 
    public Image leader;
    public TextMeshProUGUI tmt;
    public showVidEnd endvid;
    public int statnb ; 
    /// <summary>
    /// Pairs passed to Put; statistics 0 and 1 show them in the order they were given.
    /// </summary>
    List<KeyValuePair<Player, float>> mylist;
    public TextMeshProUGUI tms;

    public List<Image> imgs;
    public List<TextMeshProUGUI> txts;
    /// <summary>
    /// Six multipliers, one per leader number, used only by statistic 2; they are drawn once per
    /// Put, so cycling back shows the same figures.
    /// </summary>
    public int[] vals; 

    public void Put(Leader ld, List<KeyValuePair<Player, float>> list, bool win)
    {
        endvid.Startvideo(ld.number, win);
        mylist = list;
        logo.sprite = ld.logoactif;
        leader.sprite = ld.sprite;
        tmt.text = LocalizationManager.instance.GetLocalizedValue("chancelier", tmt) + "\n\n" + LocalizationManager.instance.GetLocalizedValue(ld.name);
        vals = new int[6] ;
        for (int i=0 ; i<6 ; i++)
        {
            // Integer Random.Range excludes the upper bound, so each value lies between 800000 and
            // 1199999.
            vals[i] = Random.Range(800000, 1200000);
        }
        ShowStats();
    }
    public void Quit()
    {
        SceneManager.LoadScene("Menu");
    }

    void ShowStats()
    {
        // Each statnb from 0 to 4 picks a localized heading; any other value leaves the heading as
        // it was.
        if (statnb==0)
        {
            tms.text = LocalizationManager.instance.GetLocalizedValue("Electionfinale", tms);
        }
        else if (statnb==1)
        {
            tms.text = LocalizationManager.instance.GetLocalizedValue("grandselecteurs", tms);
        }
        else if (statnb==2)
        {
            tms.text = LocalizationManager.instance.GetLocalizedValue("nombrevotants", tms);
        }
        else if (statnb==3)
        {
            tms.text = LocalizationManager.instance.GetLocalizedValue("popularitecampagne", tms);
        }
        else if (statnb==4)
        {
            tms.text = LocalizationManager.instance.GetLocalizedValue("kilometrepar", tms);
        }

        List<KeyValuePair<Leader, string>> valtosho = ComputeDatas();
        int k = 0 ;
        // Entries are written in list order, so imgs and txts need at least as many slots as
        // ComputeDatas returns.
        foreach(KeyValuePair<Leader, string> data in valtosho)
        {
            imgs[k].sprite = data.Key.logoactif;
            txts[k].text = data.Value;
            k++;
        }
    }

    List<KeyValuePair<Leader, string>> ComputeDatas()
    {
        List<KeyValuePair<Leader, string>> res = new List<KeyValuePair<Leader, string>>();
        if (statnb==0)
        {
            foreach(KeyValuePair<Player, float> data in mylist)
            {
                // Shown as a floored percentage of 30: a value of 12 gives 40%, and 31 gives 103%.
                res.Add( new KeyValuePair<Leader, string>(data.Key.ld, Mathf.FloorToInt(100*data.Value/30).ToString()+"%"));
            }
        }

        if (statnb==1)
        {
            foreach(KeyValuePair<Player, float> data in mylist)
            {
                res.Add(new KeyValuePair<Leader, string>(data.Key.ld, data.Value.ToString()));
            }
        }

        if (statnb==2)
        {  
            List<KeyValuePair<Leader, int>> tmplist = new List<KeyValuePair<Leader, int>>();
            // One zero entry per player; entries are later indexed by ld.number, so AllPlayers
            // must be ordered with each index equal to that leader's number.
            foreach(Player pl in GameStateController.Instance.AllPlayers)
            {
                tmplist.Add(new KeyValuePair<Leader, int>(pl.ld,0));
            }
            foreach (Planete plan in GameStateController.Instance.map.planetes)
            {
                // For each planet and each player in its Score, this adds CompLeaderStats between
                // the race's initial stats and that planet's view of the leader.
                foreach (KeyValuePair<Player, int> pla2 in GameStateController.Instance.Score[plan])
                {
                    tmplist[pla2.Key.ld.number] 
                        = new KeyValuePair<Leader, int>(pla2.Key.ld,
                         GameStateController.Instance.CompLeaderStats(new LeaderStats(plan.race.LeaderStatsinit) , plan.AllLeadersview[pla2.Key.ld.number]) 
                         + tmplist[pla2.Key.ld.number].Value );
                }
                 
            }

            // Each sum is multiplied by that leader's random multiplier, so a sum of 3 with
            // 1000000 shows 3000000; the loop needs six entries in tmplist.
            for (int k = 0;  k<6; k++)
            {
                tmplist[k] = new KeyValuePair<Leader, int>(tmplist[k].Key, vals[k]*tmplist[k].Value);
            }
            
            // Ordering by the negated value sorts from highest to lowest.
            foreach (KeyValuePair<Leader, int> p in from x in tmplist orderby -x.Value select x)
            {
                res.Add(new KeyValuePair<Leader, string>(p.Key, p.Value.ToString()));
            }
        }

        if (statnb==3)
        {  
            // These are the same per-planet sums as statistic 2, but without the multipliers.
            List<KeyValuePair<Leader, int>> tmplist = new List<KeyValuePair<Leader, int>>();
            foreach(Player pl in GameStateController.Instance.AllPlayers)
            {
                tmplist.Add(new KeyValuePair<Leader, int>(pl.ld,0));
            }
            foreach (Planete plan in GameStateController.Instance.map.planetes)
            {
                foreach (KeyValuePair<Player, int> pla2 in GameStateController.Instance.Score[plan])
                {
                    tmplist[pla2.Key.ld.number] 
                        = new KeyValuePair<Leader, int>(pla2.Key.ld,
                         GameStateController.Instance.CompLeaderStats(new LeaderStats(plan.race.LeaderStatsinit) , plan.AllLeadersview[pla2.Key.ld.number]) 
                         + tmplist[pla2.Key.ld.number].Value );
                }
            }
            
            foreach (KeyValuePair<Leader, int> p in from x in tmplist orderby -x.Value select x)
            {
                res.Add(new KeyValuePair<Leader, string>(p.Key, p.Value.ToString()));
            }
        }
        if (statnb==4)
        {  
            List<KeyValuePair<Leader, int>> tmplist = new List<KeyValuePair<Leader, int>>();
            foreach(Player pl in GameStateController.Instance.AllPlayers)
            {
                // Statistic 4 ranks players by pd.kmp, highest first, with a parsec suffix.
                tmplist.Add(new KeyValuePair<Leader, int>(pl.ld,pl.pd.kmp));
            }
            
            foreach (KeyValuePair<Leader, int> p in from x in tmplist orderby -x.Value select x)
            {
                res.Add(new KeyValuePair<Leader, string>(p.Key, p.Value+ " parsec"));
            }
        }

        return res;
    }

    public void Plus()
    {
        // statnb stays in 0..4, wrapping from 4 back to 0.
        statnb = (statnb+1)%5 ;
        ShowStats();
    }

    public void Moins()
    {
        // Adding 4 instead of subtracting 1 makes 0 wrap to 4 rather than giving -1.
        statnb = (statnb+4)%5;
        ShowStats();
    }

}
