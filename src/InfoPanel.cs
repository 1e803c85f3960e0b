/*
 * Fills an information panel with two lists: up to 100 recent news entries, and a section per
 * sector with one row per planet. PutFlux builds the news rows, newest first, and colors each one
 * by its tag. PutInfo builds the sector headers and their planet rows and keeps a map from each
 * header button to its rows. ChangeState uses that map to collapse or expand a sector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class InfoPanel : MonoBehaviour
{
    [SerializeField]
    RectTransform fluxinfo,plan;

    [SerializeField]
    GameObject flux, planeteinfo,sectorname;

    [SerializeField]
    TextMeshProUGUI tm;

    /// <summary>
    /// Maps each sector header button to the planet rows shown under it.
    /// </summary>
    Dictionary<Button, List<GameObject>> dico;

    /// <summary>
    /// True while a sector is expanded. PutInfo starts every sector as expanded.
    /// </summary>
    Dictionary<Button, bool> dicostate;

    void Start()
    {
        PutFlux();
        PutInfo();
    }

    /// <summary>
    /// PutInfo also adds its planet rows to this list, so a later PutFlux call would destroy them
    /// along with the news rows.
    /// </summary>
    List<GameObject> ToDestroy = new List < GameObject>();
    void PutFlux()
    {
        List < Flux > lf = FluxStock.Instance.touslesflux;

        foreach (GameObject go in ToDestroy)
        {
            Destroy(go);
        }

        ToDestroy.Clear();

        // Walks from the newest entry backward and stops after 100. With 250 entries it shows
        // indices 249 down to 150.
        for (int i=lf.Count-1; i >=0 && i >= lf.Count - 100;i--)
        {
            
            GameObject tmp = (Instantiate(flux, fluxinfo));
            tmp.GetComponentsInChildren<TextMeshProUGUI>()[0].text = "J-" + (lf[i].date).ToString();
            tmp.GetComponentsInChildren<TextMeshProUGUI>()[1].text = (lf[i].text);
            // Each news row is twice as tall as tm's parent.
            tmp.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0,2 * tm.transform.parent.GetComponent<RectTransform>().rect.height) ;
            if (PlayerPrefs.GetString("Lang") == "ma") { tmp.GetComponentsInChildren<TextMeshProUGUI>()[1].font = LocalizationManager.instance.chinois; }
            // Tags 0 to 5 are blue, 6 to 11 cyan, 12 to 17 green, and anything higher red.
            if ((int)lf[i].tag < 6)
            {
                tmp.GetComponentsInChildren<Image>()[1].color = Color.blue;
            }
            else if ((int)lf[i].tag < 12)
            {
                tmp.GetComponentsInChildren<Image>()[1].color = Color.cyan;
            }
            else if ((int)lf[i].tag < 18)
            {
                tmp.GetComponentsInChildren<Image>()[1].color = Color.green;
            }
            else
            {
                tmp.GetComponentsInChildren<Image>()[1].color = Color.red;
            }
            
            ToDestroy.Add(tmp);
        }
    }

    void PutInfo()
    {
        dico = new Dictionary <Button,List<GameObject>>();
        dicostate = new Dictionary<Button, bool>();

        // Headers and planet rows copy tm's font size and the height of tm's parent, so they line
        // up with it.
        float f = tm.fontSize;
        float height = tm.transform.parent.GetComponent<RectTransform>().rect.height;

        foreach (Sector item in GameStateController.Instance.map.sectors)
        {
            GameObject go = Instantiate(sectorname, plan);
            go.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue(item.key,go.GetComponentInChildren<TextMeshProUGUI>()); 
            go.GetComponentInChildren<TextMeshProUGUI>().fontSize = f;
            go.GetComponentInChildren<LayoutElement>().minHeight = (height);
            go.GetComponentInChildren<LayoutElement>().preferredHeight =(height);
            go.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, height);

            List<GameObject> l = new List<GameObject>();
            foreach (int i in item.Planetes)
            {
                Planete pla = GameStateController.Instance.map.planetes[i];

                // Planet rows are created right after their header under the same parent, so the
                // layout shows each sector's planets below its name.
                GameObject tmp = Instantiate(planeteinfo, plan);
                tmp.GetComponentInChildren<PlaneteInfo2>().Go(pla, f, height);
                ToDestroy.Add(tmp);
                l.Add(tmp);
            }
            dico.Add(go.GetComponent<Button>(), l);
            // go is a new variable on each pass, so each listener toggles its own header.
            go.GetComponent<Button>().onClick.AddListener(delegate{ChangeState(go.GetComponent<Button>());});
            dicostate.Add(go.GetComponent<Button>(),true);
        }
    }

    void ChangeState(Button btn)
    {
        bool state = dicostate[btn];
            // Collapsing dims the header and hides the sector's rows. Expanding tints the header
            // and shows them again. The stored state is flipped at the end.
            if (state)
            {
                btn.gameObject.GetComponent<Image>().color = new Color(0, 0, 0, 45f / 255f);
                foreach (GameObject item in dico[btn])
                {
                    item.SetActive(false);
                }
            }
            else
            {
                btn.gameObject.GetComponent<Image>().color = new Color(39f/255f, 193f / 255f, 214f / 255f, 45f / 255f);
                foreach (GameObject item in dico[btn])
                {
                    item.SetActive(true);
                }
            }
            dicostate[btn]=!state;
    }

    public void Deactivate()
    {
        Destroy(gameObject);
    }
}
