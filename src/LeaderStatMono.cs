/*
 * Draws five gauges, with indices 0 Religion, 1 Techno, 2 Secu, 3 Ecolo, 4 Economie. Each gauge is
 * a thin marker strip placed by one `LeaderStats` and a filled `Image` sized by another. `Create`
 * lays both out, collapsing any gauge whose index is in `EventCardManager`'s `DisableJauges` list.
 * `ShowEffect` adds a coloured overlay on each target whose value differs between its two
 * arguments: red when `ls1` exceeds `ls2`, green otherwise. Both methods begin by destroying the
 * overlays tracked in `Todestroy`. Every value maps as 0.5 + 0.04·v, so 0 sits mid-gauge and ±12.5
 * reach the ends.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class LeaderStatMono : MonoBehaviour
{
    /// <summary>
    /// Marker strips whose anchors place a thin band at each gauge's level.
    /// </summary>
    [SerializeField] private RectTransform Religion;
    [SerializeField] private RectTransform Techno;
    [SerializeField] private RectTransform Secu;
    [SerializeField] private RectTransform Ecolo;
    [SerializeField] private RectTransform Economie;
    /// <summary>
    /// Filled images whose `fillAmount` shows each gauge's level; they also parent the overlays
    /// from `ShowEffect`.
    /// </summary>
    [SerializeField] private Image Religiontarget;
    [SerializeField] private Image Technotarget;
    [SerializeField] private Image Secutarget;
    [SerializeField] private Image Ecolotarget;
    [SerializeField] private Image Economietarget;
    
    /// <summary>
    /// Needs an `Image` on its root and another on its first child, since `ShowEffect` sets sprite,
    /// colour and fill on both.
    /// </summary>
    [SerializeField] private GameObject prefabcompagnon;

    public List<Image> Unders;

    /// <summary>
    /// When true, `OnEnable` sets the height from the current width.
    /// </summary>
    [SerializeField] private bool sized = true;


    /// <summary>
    /// Overlays created by `ShowEffect`, destroyed at the start of both `Create` and `ShowEffect`.
    /// </summary>
    private List<GameObject> Todestroy = new List<GameObject>();

    private void OnEnable()
    {
        // Height becomes one sixth of width, so a width of 600 gives a height of 100.
        if (sized)
        {
            ((RectTransform)transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ((RectTransform)transform).rect.width / 6);
        }
    }


    /// <summary>
    /// Maps a gauge index to its target image. Indices 0 to 3 pick the named gauges, and any other
    /// value, including 4 or a negative, returns `Economietarget`.
    /// </summary>
    public Image Field(int i)
    {
        if (i == 0)
        {
            return Religiontarget;
        }
        else if (i == 1)
        {
            return Technotarget;
        }
        else if (i == 2)
        {
            return Secutarget;
        }
        else if (i == 3)
        {
            return Ecolotarget;
        }
        else
        {
            return Economietarget;
        }
    }
    public void Create(LeaderStats ls2, LeaderStats ls1)
    {
        // Removes overlays from an earlier `ShowEffect` so they do not linger over the new layout.
        foreach(GameObject f in Todestroy)
        {
            Destroy(f);
        }
        // Stays empty when no `EventCardManager` exists, so every gauge is then drawn.
        List<int> Banned = new List<int>();
        
        if(EventCardManager.instance != null)
        {
            Banned = EventCardManager.instance.DisableJauges();
        }
        
        // A disabled gauge gets anchors spanning full height but zero width, collapsing marker and
        // target horizontally. Its `fillAmount` is left unchanged.
        if (Banned.Contains(0)) //Empty
        {
            Religion.anchorMin = new Vector2(0, 0);
            Religion.anchorMax = new Vector2(0, 1);
            Religion.localScale = new Vector3(1, 1);
            Religiontarget.rectTransform.anchorMin = new Vector2(0, 0);
            Religiontarget.rectTransform.anchorMax = new Vector2(0, 1);
            Religiontarget.rectTransform.localScale = new Vector3(1, 1);
        }
        else
        {
            // The marker band is 0.04 tall in anchor space, centred on 0.5 + 0.04·value: Religion
            // 5 gives 0.68 to 0.72, and -5 gives 0.28 to 0.32.
            Religion.anchorMin = new Vector2(0, 0.48f + 0.04f * ls1.Religion);
            Religion.anchorMax = new Vector2(1, 0.52f + 0.04f * ls1.Religion);
            // The fill uses `ls2` on the same scale, so a `ls2.Religion` of -5 fills 0.3.
            Religiontarget.fillAmount = 0.5f + 0.04f * ls2.Religion;  
        }
        
        if (Banned.Contains(1)) //Empty
        {
            Techno.anchorMin = new Vector2(0, 0);
            Techno.anchorMax = new Vector2(0, 1);
            Techno.localScale = new Vector3(1, 1);
            Technotarget.rectTransform.anchorMin = new Vector2(0, 0);
            Technotarget.rectTransform.anchorMax = new Vector2(0, 1);
            Technotarget.rectTransform.localScale = new Vector3(1, 1);
        }
        else
        { 
            // Same mapping for Techno; setting `anchorMax` before `anchorMin` yields the same
            // final rect.
            Techno.anchorMax = new Vector2(1, 0.52f + 0.04f * ls1.Techno);
            Techno.anchorMin = new Vector2(0, 0.48f + 0.04f * ls1.Techno);

            Technotarget.fillAmount = 0.5f + 0.04f * ls2.Techno;
        }
        

        if (Banned.Contains(2)) //Empty
        {
            Secu.anchorMin = new Vector2(0, 0);
            Secu.anchorMax = new Vector2(0, 1);
            Secu.localScale = new Vector3(1, 1);
            Secutarget.rectTransform.anchorMin = new Vector2(0, 0);
            Secutarget.rectTransform.anchorMax = new Vector2(0, 1);
            Secutarget.rectTransform.localScale = new Vector3(1, 1);
        }
        else
        {
            Secu.anchorMin = new Vector2(0, 0.48f + 0.04f * ls1.Secu);
            Secu.anchorMax = new Vector2(1, 0.52f + 0.04f * ls1.Secu);

            Secutarget.fillAmount = 0.5f + 0.04f * ls2.Secu;
        }

        if (Banned.Contains(3)) //Empty
        {
            Ecolo.anchorMin = new Vector2(0, 0);
            Ecolo.anchorMax = new Vector2(0, 1);
            Ecolo.localScale = new Vector3(1, 1);
            Ecolotarget.rectTransform.anchorMin = new Vector2(0, 0);
            Ecolotarget.rectTransform.anchorMax = new Vector2(0, 1);
            Ecolotarget.rectTransform.localScale = new Vector3(1, 1);
        }
        else
        {
            Ecolo.anchorMin = new Vector2(0, 0.48f + 0.04f * ls1.Ecolo);
            Ecolo.anchorMax = new Vector2(1, 0.52f + 0.04f * ls1.Ecolo);
            Ecolotarget.fillAmount = 0.5f + 0.04f * ls2.Ecolo;

        }
        
        if (Banned.Contains(4)) //Empty
        {
            Economie.anchorMin = new Vector2(0, 0);
            Economie.anchorMax = new Vector2(0, 1);
            Economie.localScale = new Vector3(1, 1);
            Economietarget.rectTransform.anchorMin = new Vector2(0, 0);
            Economietarget.rectTransform.anchorMax = new Vector2(0, 1);
            Economietarget.rectTransform.localScale = new Vector3(1, 1);
        }
        else
        {
            Economie.anchorMin = new Vector2(0, 0.48f + 0.04f * ls1.Economie);
            Economie.anchorMax = new Vector2(1, 0.52f + 0.04f * ls1.Economie);

            Economietarget.fillAmount = 0.5f + 0.04f * ls2.Economie;
        }

        
        

        // A zero `sizeDelta` makes each marker's rect match its anchors exactly, so its size comes
        // only from the anchor values.
        Religion.sizeDelta = Vector2.zero;
        Techno.sizeDelta = Vector2.zero;
        Secu.sizeDelta = Vector2.zero;
        Ecolo.sizeDelta = Vector2.zero;
        Economie.sizeDelta = Vector2.zero;

    }
    
    /// <summary>
    /// Overlays are built in the order Ecolo, Economie, Religion, Techno, Secu, and a stat with
    /// equal values in both arguments gets none.
    /// </summary>
    public void ShowEffect(LeaderStats ls2, LeaderStats ls1)
    {
        foreach (GameObject f in Todestroy)
        {
            Destroy(f);
        }
        ////////////////////////ECOLO
        if (ls1.Ecolo != ls2.Ecolo)
        {
            // The overlay is a child of the target so it shares its rect. The target's sprite is
            // copied to the overlay root and its first child so both fills follow the same shape.
            GameObject compEco = Instantiate(prefabcompagnon, Ecolotarget.transform);
            compEco.GetComponent<Image>().sprite = Ecolotarget.GetComponent<Image>().sprite;
            Todestroy.Add(compEco);

            compEco.transform.GetChild(0).GetComponent<Image>().sprite = Ecolotarget.GetComponent<Image>().sprite;


            // Example: `ls1.Ecolo` 3 and `ls2.Ecolo` 1 give a half-transparent red root filled to
            // 0.62 and a child filled to 0.54, marking the 0.08 gap.
            if (ls1.Ecolo > ls2.Ecolo)
            {
                //baisse
                compEco.GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Ecolo; ;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Ecolo;
            }
            else
            {
                //hausse
                compEco.GetComponent<Image>().color = Color.green;
                // In either branch the root fills to the larger value and the child to the
                // smaller; here `ls2` is the larger and the root is opaque green.
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Ecolo;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Ecolo;
            }
        }

        ///////////////////////////////////Economie
        if (ls1.Economie != ls2.Economie)
        {
            // Same construction for Economie; the local name `compEco` is reused for every gauge.
            GameObject compEco = Instantiate(prefabcompagnon, Economietarget.transform);
            compEco.GetComponent<Image>().sprite = Economietarget.GetComponent<Image>().sprite;
            Todestroy.Add(compEco);

            compEco.transform.GetChild(0).GetComponent<Image>().sprite = Economietarget.GetComponent<Image>().sprite;
            

            if (ls1.Economie > ls2.Economie)
            {
                compEco.GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Economie; ;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Economie;
            }
            else
            {
                compEco.GetComponent<Image>().color = Color.green;
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Economie;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Economie;
            }
        }


        ////////////////////Religion
        if (ls1.Religion != ls2.Religion)
        {
            GameObject compEco = Instantiate(prefabcompagnon, Religiontarget.transform);
            compEco.GetComponent<Image>().sprite = Religiontarget.GetComponent<Image>().sprite;
            Todestroy.Add(compEco);

            compEco.transform.GetChild(0).GetComponent<Image>().sprite = Religiontarget.GetComponent<Image>().sprite;


            if (ls1.Religion > ls2.Religion)
            {
                compEco.GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Religion; ;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Religion;
            }
            else
            {
                compEco.GetComponent<Image>().color = Color.green;
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Religion;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Religion;
            }
        }


        ////////////Techno
        if (ls1.Techno != ls2.Techno)
        {
            GameObject compEco = Instantiate(prefabcompagnon, Technotarget.transform);
            compEco.GetComponent<Image>().sprite = Technotarget.GetComponent<Image>().sprite;
            Todestroy.Add(compEco);

            compEco.transform.GetChild(0).GetComponent<Image>().sprite = Technotarget.GetComponent<Image>().sprite;


            if (ls1.Techno > ls2.Techno)
            {
                compEco.GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Techno; ;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Techno;
            }
            else
            {
                compEco.GetComponent<Image>().color = Color.green;
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Techno;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Techno;
            }
        }

        ////////Securité
        if (ls1.Secu != ls2.Secu)
        {
            GameObject compEco = Instantiate(prefabcompagnon, Secutarget.transform);
            compEco.GetComponent<Image>().sprite = Secutarget.GetComponent<Image>().sprite;
            Todestroy.Add(compEco);

            compEco.transform.GetChild(0).GetComponent<Image>().sprite = Secutarget.GetComponent<Image>().sprite;


            // Secu follows the same rule as the other four: a red root at `ls1` over a child at
            // `ls2` when `ls1` is greater.
            if (ls1.Secu > ls2.Secu)
            {
                compEco.GetComponent<Image>().color = new Color(1, 0, 0, 0.5f);

                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Secu; ;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Secu;
            }
            else
            {
                compEco.GetComponent<Image>().color = Color.green;
                compEco.GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls2.Secu;
                compEco.transform.GetChild(0).GetComponent<Image>().fillAmount = 0.5f + 0.04f * ls1.Secu;
            }
        }
    }
}
