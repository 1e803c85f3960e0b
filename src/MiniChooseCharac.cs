/*
 * Shows one leader's logo, portrait, background, name, race and description in a popup that grows
 * in when enabled. The three entry points all end in PutLeader with an index into leaders. PutLdr
 * takes a Leader, and PutLd takes a position in GameStateController.list.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class MiniChooseCharac : MonoBehaviour
{

    #region Variables

    public Image logo;

    public TextMeshProUGUI nametxt;
    public TextMeshProUGUI race;
    public TextMeshProUGUI desc;

    public Button Custom;

    public List<Leader> leaders;

    #endregion

    #region Methods

    public void OnEnable()
    {
        // The first child and the backdrop start invisible so the coroutine can grow them in.
        transform.GetChild(0).localScale = new Vector3(0, 0, 0);
        transform.GetComponent<Image>().color = Color.clear;
        StartCoroutine(appear());
    }
    IEnumerator appear()
    {
        // Starting 0.05 s in the past makes the first frame already partly shown.
        float d = Time.time - 0.05f;
        transform.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        float t = .6F;

        // Over 0.6 s the backdrop alpha rises to 0.5 and the child scales to 1; at 0.3 s the scale
        // is 0.5 and the alpha 0.25.
        while (Time.time - d < t)
        {
            transform.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f * (Time.time - d) / t);
            transform.GetChild(0).localScale = new Vector3((Time.time - d) / t, (Time.time - d) / t, 1);
            yield return true;
        }
        // The last loop frame ends below full scale, so the scale is set to exactly 1.
        transform.GetChild(0).localScale = new Vector3(1, 1, 1);
    }


    public void Destoy()
    {
        Destroy(gameObject);
    }

    public void PutLdr(Leader ld)
    {
        // ld must be in leaders; otherwise IndexOf gives -1 and PutLeader throws.
        int j = leaders.IndexOf(ld);
        PutLeader(j);
    }

    public void PutLd(int f)
    {
        // Only the first six leaders are checked, so leaders needs at least six entries. PutLeader
        // runs for each match.
        for(int i = 0; i < 6; i++)
        {
            if(leaders[i] == GameStateController.Instance.list.ElementAt(f).Key.ld)
            {
                PutLeader(i);
            }
        }
    }

    public void PutLeader(int j)
    {
        logo.sprite = leaders[j].logopassif;
        Custom.GetComponent<Image>().sprite = leaders[j].sprite;
        // The background sprite goes on the button's parent Image.
        Custom.transform.parent.GetComponent<Image>().sprite = leaders[j].back;
        Custom.transform.GetComponent<RectTransform>().anchorMin = new Vector2(leaders[j].Menuborders[0], leaders[j].Menuborders[1]);
        Custom.transform.GetComponent<RectTransform>().anchorMax = new Vector2(leaders[j].Menuborders[2], leaders[j].Menuborders[3]);
        Custom.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        nametxt.text = LocalizationManager.instance.GetLocalizedValue(leaders[j].name, nametxt);
        race.text =" "+ LocalizationManager.instance.GetLocalizedValue(leaders[j].race.name, race);
        desc.text = LocalizationManager.instance.GetLocalizedValue(leaders[j].desckey, desc);


    }
    #endregion
}
