/*
 * Builds the achievement list screen from the shared MetaDatas object. Start may first pass
 * unearned achievements to mds.SA when nearly all are earned. GO then adds one gbtc row per
 * achievement under parent: earned and non-secret achievements show their sprite with a localized
 * title and text, and unearned ones also get an imagefilter overlay. Secret unearned achievements
 * are added last, with the spinter sprite and "?" texts. successfulach is read as a list parallel
 * to achievs, matched by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TMPro;
using System;
public class AchievmentPanel : MonoBehaviour
{

    public MetaDatas mds;
    public GameObject gbtc;
    public Transform parent;
    public Sprite spinter;
    public GameObject imagefilter;

    public List<Achievment> achievs { get { return mds.achievs; } }

    // Use this for initialization
    void Start()
    {
        mds = FindObjectOfType<MetaDatas>();
        // Counts the unearned entries; for example, with one left unearned the count is 1, which
        // is below 2, so that entry goes to SA if its hundredper flag is set.
        if (mds.successfulach.Where(prop => prop == false).Count() < 2)
        {
            foreach (Achievment a in achievs)
            {
                // IndexOf gives the position of the first equal entry, and that position indexes
                // the parallel successfulach list.
                if (mds.successfulach[achievs.IndexOf(a)] == false && a.hundredper == true)
                {
                    mds.SA(a);
                }
            }
        }
       
        GO();
    }
    private void GO()
    {
        foreach (Achievment a in achievs)
        {
            if (isSuccess(a))
            {
                GameObject g = Instantiate(gbtc, parent);
                // Row height is an eighth of the screen height, for example 240 on a 1920-pixel
                // screen.
                g.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, Screen.height / 8f);
                g.GetComponentInChildren<Image>().sprite = a.sp;
                // Index 0 of the row's TextMeshProUGUI components takes the title and index 1 the
                // description, following the prefab's child order.
                g.GetComponentsInChildren<TextMeshProUGUI>()[0].text = LocalizationManager.instance.GetLocalizedValue(a.TitleKey, g.GetComponentsInChildren<TextMeshProUGUI>()[0]);
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].text = LocalizationManager.instance.GetLocalizedValue(a.TxtKey, g.GetComponentsInChildren<TextMeshProUGUI>()[1]);

                // Font size scales with screen width, for example 1080 / 35 ≈ 30.9.
                g.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = Screen.width / 35f;
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = Screen.width / 35f;

            }
            else if (!a.secret)
            {
                GameObject g = Instantiate(gbtc, parent);
                g.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, Screen.height / 8f);

                g.GetComponentInChildren<Image>().sprite = a.sp;
                g.GetComponentsInChildren<TextMeshProUGUI>()[0].text = LocalizationManager.instance.GetLocalizedValue(a.TitleKey, g.GetComponentsInChildren<TextMeshProUGUI>()[0]);
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].text = LocalizationManager.instance.GetLocalizedValue(a.TxtKey, g.GetComponentsInChildren<TextMeshProUGUI>()[1]);
                Instantiate(imagefilter, g.transform);
                g.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = Screen.width / 35f;
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = Screen.width / 35f;
            }

        }
        // A second pass, so secret unearned achievements appear after every other row with their
        // sprite and texts hidden.
        foreach (Achievment a in achievs)
        {

            if (!isSuccess(a) && a.secret)
            {
                GameObject g = Instantiate(gbtc, parent);
                g.GetComponentInChildren<Image>().sprite = spinter;
                g.GetComponentsInChildren<TextMeshProUGUI>()[0].text = "?";
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].text = "?";

                g.GetComponentsInChildren<TextMeshProUGUI>()[0].fontSize = Screen.width / 35f;
                g.GetComponentsInChildren<TextMeshProUGUI>()[1].fontSize = Screen.width / 35f;
                Instantiate(imagefilter, g.transform);
            }


        }
    }
    private bool isSuccess(Achievment ach)
    {
        if (mds.successfulach[mds.achievs.IndexOf(ach)] == true)
        {
            return true;
        }
        return false;
    }
}
