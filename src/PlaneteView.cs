using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
#if !NOFACEBOOK
using Facebook.Unity;
#endif


public class PlaneteView : MonoBehaviour
{
    private GameObject Ztop;

    [SerializeField]
    private Button conf;
    [SerializeField]
    private Button com;
    [SerializeField]
    private Button fond;

    [SerializeField]
    public Image img;
    [SerializeField]
    private GameObject ComObj;
    [SerializeField]
    private GameObject FondObj;
    [SerializeField]
    private GameObject InterviewObj;
    [SerializeField]
    private GameObject WarningPanel;
    [SerializeField]
    private GameObject WarningPanel2;
    [SerializeField]
    private TextMeshProUGUI t1;
    [SerializeField]
    private TextMeshProUGUI t12;
    [SerializeField]
    private GameObject t13;
    [SerializeField]
    private TextMeshProUGUI t2;
    [SerializeField]
    private TextMeshProUGUI t3;
    [SerializeField]
    public GameObject main;
    [SerializeField]
    public GameObject fondpanel;
    public Slider sld;

    public Image sldimg;

    public Planete pl;
    public RankingOnPlanete rop;

    public GameObject buttonparent;
    public GameObject close;
    public Image ldsectortmg;
    public TextMeshProUGUI ldsectortxt;
    public Sprite apasleader;

    [SerializeField]
    private LeaderStatMono lsmpla;

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        if (!sld.gameObject.activeSelf)
        {
            main.SetActive(true);
            buttonparent.SetActive(true);
            close.SetActive(true);
            sld.gameObject.SetActive(true);
        }
        if (Ztop == null)
        {
            Ztop = GameObject.Find("ZTop");
        }

        close.GetComponent<Button>().onClick.RemoveAllListeners();
        close.GetComponent<Button>().onClick.AddListener(() => this.DeZoom());
        if (FindObjectOfType<SecteurView>() != null)
        {
            FindObjectOfType<SecteurView>().gameObject.SetActive(false);
        }
        pl = GameStateController.Instance.perso.currentPlanet;
        img.sprite = pl.type.nsprite;
        CheckButtons();
        CheckAnalyst();
        t1.text = LocalizationManager.instance.GetLocalizedValue(pl.name, t1);
        SliderChange();
        rop.PutPer(pl);
    }
    private void OnDisable()
    {
        if (FindObjectOfType<Pub>() != null)
        {
            Destroy(FindObjectOfType<Pub>().gameObject);
        }
        if (FindObjectOfType<LeveeFond>() != null)
        {
            Destroy(FindObjectOfType<LeveeFond>().gameObject);
        }
    }

    public void CheckButtons()
    {
        com.onClick.RemoveAllListeners();
        conf.onClick.RemoveAllListeners();
        fond.onClick.RemoveAllListeners();
        com.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        conf.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        if (pl.pd.dayconfblock > 0)
        {
            conf.onClick.AddListener(() => this.PutWarning());
        }
        else
        {
            bool pasperso = true;
            foreach (Player p in GameStateController.Instance.AllPlayers)
            {
                if (p.lockedplanetes.Contains(pl.number))
                {
                    pasperso = false;
                }
            }
            if (pasperso)
            {
                conf.onClick.AddListener(() => this.DoConf());

            }
            else
            {
                conf.onClick.AddListener(() => this.PutWarning());
                conf.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            }
        }

        if (pl.pd.daypubblock > 0)
        {
            com.onClick.AddListener(() => this.PutWarning());
        }
        else if (GameStateController.Instance.perso.tune < 0)
        {
            com.onClick.AddListener(() => this.PutWarning2());

        }
        else
        {
            bool pasperso = true;
            foreach (Player p in GameStateController.Instance.AllPlayers)
            {
                if (p.lockedplanetes.Contains(pl.number))
                {
                    pasperso = false;
                }
            }
            if (pasperso)
            {
                com.onClick.AddListener(() => this.DoCom());

            }
            else
            {
                Debug.LogError("AYE");
                com.onClick.AddListener(() => this.PutWarning());
                com.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
            }

        }
        if (pl.pd.dayleveeblock > 0)
        {
            if (GameStateController.Instance.perso.tune > 0)
            {
                fond.onClick.AddListener(() => this.PutWarning());
            }
            else
            {
                GameStateController.Instance.perso.dayblock = pl.pd.dayleveeblock;

                fond.onClick.AddListener(() => this.PutWarning3());

            }

        }
        else
        {
            fond.onClick.AddListener(() => this.DoFond());
        }
    }
    public void CheckAnalyst()
    {
        if (GameStateController.Instance.Score.Count == 0)
        {
            GameStateController.Instance.PutPer();
        }
        Dictionary<Planete, IOrderedEnumerable<KeyValuePair<Player, int>>> Score = GameStateController.Instance.Score;
        ldsectortmg.transform.parent.gameObject.SetActive(true);
        if (Score[pl].Where(p => p.Value == Score[pl].First().Value).Count() == 1
            && Score[pl].First().Value <= GameStateController.Instance.CompLeaderStats(pl.Personnalview, new LeaderStats(pl.race.LeaderStatsinit)) - GameStateController.Instance.ValuesPla[pl.race.lvl])
        {
            ldsectortmg.sprite = Score[pl].First().Key.ld.logoactif;
            ldsectortxt.text = LocalizationManager.instance.GetLocalizedValue(Score[pl].First().Key.ld.name, ldsectortxt);
        }
        else if (Score[pl].Where(p => p.Value == Score[pl].First().Value).Count() < 6)
        {
            ldsectortmg.sprite = apasleader;
            ldsectortxt.text = LocalizationManager.instance.GetLocalizedValue("egalite", ldsectortxt);
        }
        else
        {
            ldsectortmg.sprite = apasleader;
            ldsectortxt.text = LocalizationManager.instance.GetLocalizedValue("aucun", ldsectortxt);
        }
    }

    private void DeZoom()
    {
        FindObjectOfType<ToggleMap>().OnClickDeZoom();
    }

    private void PutWarning()
    {
        GameObject wp = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
        CardPanel evt = wp.GetComponent<CardPanel>();
        evt.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", evt.titre);
        evt.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", evt.main);
    }

    private void PutWarning2()
    {
        GameObject wp = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
        CardPanel evt = wp.GetComponent<CardPanel>();
        evt.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", evt.titre);
        evt.main.text = LocalizationManager.instance.GetLocalizedValue("pasdetune", evt.main);
    }

    private void PutWarning3()
    {
        Debug.Log("warning 3");
        GameObject wp = Instantiate(WarningPanel2, FindObjectOfType<Canvas>().transform);
        CardPanel evt = wp.GetComponent<CardPanel>();
        evt.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", evt.titre);
        evt.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", evt.main);

        string s = LocalizationManager.instance.GetLocalizedValue("passturn", evt.opt);
        s = s.Replace("{pla}", LocalizationManager.instance.GetLocalizedValue(pl.name, evt.opt));
        evt.opt.text = s;
        evt.GetComponent<Button>().onClick.AddListener(() => GameStateController.Instance.TimePasses());

    }

    private void DoCom()
    {
        if (EventCardManager.instance.DisableAction().Contains(1))
        {
            GameObject wp = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            CardPanel evt = wp.GetComponent<CardPanel>();
            evt.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", evt.titre);
            evt.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", evt.main);
        }
        else
        {
            GameObject pub = Instantiate(ComObj, FindObjectOfType<Canvas>().transform);
            Pub p = pub.GetComponent<Pub>();
            main.SetActive(false);
            sld.gameObject.SetActive(false);
            buttonparent.gameObject.SetActive(false);
            close.gameObject.SetActive(false);
        }
    }
    private void DoConf()
    {
        fondpanel.SetActive(false);
        ldsectortmg.transform.parent.gameObject.SetActive(false);
        t1.gameObject.SetActive(false);
        t12.gameObject.SetActive(false);
        t13.SetActive(false);
        StartCoroutine(DoConfCor());
    }

    IEnumerator DoConfCor()
    {
        AudioManager.instance.PlaySingle(6);
        if (GameStateController.Instance.perso.cancelnextconf)
        {
            GameObject wp = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            wp.GetComponent<CardPanel>().titre.text = LocalizationManager.instance.GetLocalizedValue("oups", wp.GetComponent<CardPanel>().titre);
            wp.GetComponent<CardPanel>().main.text = LocalizationManager.instance.GetLocalizedValue("annulationconfpresse", wp.GetComponent<CardPanel>().main); ;
            // Only the next conference is cancelled; the view DoConf hid comes back.
            GameStateController.Instance.perso.cancelnextconf = false;
            fondpanel.SetActive(true);
            t1.gameObject.SetActive(true);
            t12.gameObject.SetActive(true);
            t13.SetActive(true);
            FindObjectOfType<GameStateController>().TimePasses();
        }
        else
        {

            float imgy = Screen.height / 2;
            float startime = Time.time;
            Transform trans = GameObject.Find("UI").transform;
            img.transform.SetParent(FindObjectOfType<SecteurDealer>().transform);
            img.transform.GetComponentsInChildren<Image>()[1].gameObject.SetActive(false);
            while (Time.time - startime < 1)
            {
                img.transform.localScale = new Vector3(2 * (Time.time - startime) + 1, 2 * (Time.time - startime) + 1, 1);
                trans.localScale = new Vector3(2 * (Time.time - startime) + 1, 2 * (Time.time - startime) + 1, 1);
                img.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -(Time.time - startime) * imgy);
                yield return null;
            }
            GameObject pub = Instantiate(InterviewObj, FindObjectOfType<Canvas>().transform);
            Conference conf = FindObjectOfType<Conference>();
            Ztop.SetActive(false);
            conf.StartConference();
        }
        yield return null;
    }

    private void DoFond()
    {
        if (EventCardManager.instance.DisableAction().Contains(0))
        {
            if (GameStateController.Instance.perso.tune > 0)
            {
                PutWarning();
            }
            else
            {
                GameStateController.Instance.perso.dayblock = 200;

                PutWarning3();

            }
        }
        else
        {
            GameObject pub = Instantiate(FondObj, FindObjectOfType<Canvas>().transform);
            LeveeFond p = pub.GetComponent<LeveeFond>();
            p.PutListeners();
            main.SetActive(false);
            sld.gameObject.SetActive(false);
            buttonparent.gameObject.SetActive(false);
            close.gameObject.SetActive(false);
        }
    }

    public IEnumerator DoEndConf()
    {
        float imgy = Screen.height / 2;
        Transform trans = GameObject.Find("UI").transform;
        float startime = Time.time;
        while (Time.time - startime < 0.5)
        {
            img.transform.localScale = new Vector3(-4 * (Time.time - startime) + 3, -4 * (Time.time - startime) + 3, 1);
            img.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -imgy + 2 * (Time.time - startime) * imgy);
            trans.localScale = new Vector3(-4 * (Time.time - startime) + 3, -4 * (Time.time - startime) + 3, 1);
            yield return null;
        }
        trans.localScale = new Vector3(1, 1, 1);

        img.transform.localScale = new Vector3(1, 1, 1);
        img.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
        img.transform.SetParent(transform);
        img.transform.SetAsFirstSibling();
        t1.gameObject.SetActive(true);
        t12.gameObject.SetActive(true);
        t13.SetActive(true);

        SliderChange();
        rop.PutPer(pl);
        fondpanel.SetActive(true);
        Ztop.SetActive(true);
        img.transform.GetChild(0).GetComponent<Image>().gameObject.SetActive(true);
        img.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        yield return null;
        FindObjectOfType<GameStateController>().TimePasses();
        if (UnityEngine.Random.Range(0,3)==0&&GameStateController.Instance.Timeingame%20!=15)
        {
            FindObjectOfType<SituationCardManager>().SpitAcard(GameStateController.Instance.perso, pl);
        }
        CheckAnalyst();
    }

    public void SliderChange()
    {
        float f = sld.value;
        if (f < 2)
        {
            lsmpla.gameObject.SetActive(false);
            t2.gameObject.SetActive(true);
            t3.gameObject.SetActive(true);
            if (f == 0)
            {
                t2.text = LocalizationManager.instance.GetLocalizedValue("descplanete", t2); ;
                t3.text = LocalizationManager.instance.GetLocalizedValue(pl.type.desckey, t3);
                sldimg.fillAmount = 0.2f;

            }
            else
            {
                t2.text = LocalizationManager.instance.GetLocalizedValue("popnative", t2) + " " + pl.race.name;
                t3.text = LocalizationManager.instance.GetLocalizedValue(pl.race.desckey, t3);
                sldimg.fillAmount = 0.508f;
            }
        }
        else
        {
            lsmpla.Create(pl.AllLeadersview[GameStateController.Instance.perso.ld.number], pl.Personnalview);
            lsmpla.gameObject.SetActive(true);
            t2.gameObject.SetActive(false);
            t3.gameObject.SetActive(false);
            sldimg.fillAmount = 0.78f;
        }


    }

    public void Plus()
    {
        sld.value = ((sld.value + 1) % 3);
    }
    public void Moins()
    {
        if (sld.value > 0)
        {
            sld.value = ((sld.value - 1) % 3);

        }
        else
        {
            sld.value = (2);

        }
    }
}
