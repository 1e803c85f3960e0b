/*
 * Drives one tutorial bubble. On Start it plays a sound, fills the bubble text from textkey and
 * copies named scene objects into itself at the same screen rectangle, optionally with a highlight
 * placed over each copy. Button copies forward their clicks to the originals and then close the
 * bubble, and several clone names (Tuto2, Tuto16, Tuto20, Tuto23) get their own handling. Update
 * keeps the bubble above its siblings. OnDestroy asks TutoManager for the next step and shows
 * again any original that was hidden while its copy stood in.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//tutorial bubble displaying, copying stuff, highlight
public class Tuto : MonoBehaviour
{
    public TextMeshProUGUI tm;
    public string textkey;//if writtien, fetch the localization with this text key;else nothing (sometimes only screenshot)

    /// <summary>
    /// When true, Copy places a lighter instance over every copy it makes.
    /// </summary>
    public bool LightOn;

    /// <summary>
    /// Single object name, used only when tocopymultiple is empty; Update and Copy also compare it
    /// with the four panel names to skip their special handling.
    /// </summary>
    public string tocopy;

    public Button BackWindow;

    /// <summary>
    /// lighter is the highlight prefab; for Tuto23 it is replaced by lighter2 from the sixth copy
    /// onward.
    /// </summary>
    public GameObject lighter,lighter2;
    public List<string> tocopymultiple;
    /// <summary>
    /// Sprite shown on the highlight of the FuckingSlider copy.
    /// </summary>
    public Sprite toputonlighter;

    /// <summary>
    /// Original object hidden while its copy is shown (PubSlider, Dragger); it is shown again in
    /// WaitLong or OnDestroy.
    /// </summary>
    private GameObject toreactive;

    /// <summary>
    /// Counts the copies done so far; Copy reads it to tell Tuto23's toggle copies (below 5) from
    /// the later ones.
    /// </summary>
    public int current;//current element copyied

    void Start()
    {
        AudioManager.instance.PlaySingle(15);//bruitage parole
        
        // Tuto20 hands all setup to WaitDisp, started on GameStateController, because WaitDisp
        // deactivates this object and a coroutine started here would stop with it.
        if (name=="Tuto20(Clone)")
        {
            Debug.Log("toudou");
            GameStateController.Instance.StartCoroutine(WaitDisp());
        }
        else
        {//any text whenever tireur arrive in game
            if (tm != null)
            {
                tm.text = LocalizationManager.instance.GetLocalizedValue(textkey, tm);//put the text into the bubble
            }
            if (tocopymultiple.Count > 0)//copy back original things (buttons and co)
            {
                foreach (string s in tocopymultiple)
                {
                    // For Tuto23, once the sixth name is reached lighter becomes lighter2 and
                    // stays that way for the remaining names.
                    if (name == "Tuto23(Clone)" && current == 5)
                    {//little bit wet, anomaly when having a partner who isnt existing
                        lighter = lighter2;
                    }
                    Copy(s);
                    current++;
                }
            }
            else if (tocopy != string.Empty)
            {
                Copy(tocopy);
            }
            if (name == "Tuto16(Clone)")
            {
                StartCoroutine(Wait());
            }
            else if (name == "Tuto20(Clone)")
            {
                StartCoroutine(Wait());
            }
        }
    }
    IEnumerator Wait()
    {//wait until the answer buttons are shown
        // Polls every frame until an object named Oui exists, then disables the MinSize component
        // found on it or its children.
        while (GameObject.Find("Oui")==null)
        {
            yield return null;
        }
        GameObject.Find("Oui").GetComponentInChildren<MinSize>().enabled = false;
    }
    private void Update()
    {//just in case elements will appear above tutorial bubble layer
        // Tuto2 and the bubbles for the four panels keep their sibling place; every other bubble
        // is restacked every frame.
        if (name != "Tuto2(Clone)" && tocopy!="Analyste" && tocopy != "Geopolitique" && tocopy != "Diplomatie" && tocopy != "Stratege")
        {
            // With no SaveAndQuit present the bubble goes last among its siblings; with one
            // present it goes one slot below the last child, and the text of SaveAndQuit's second
            // button is set to half white.
            if (FindObjectOfType<SaveAndQuit>() == null)
            {
                transform.SetAsLastSibling();
            }
            else
            {
                transform.SetSiblingIndex(transform.parent.childCount-2);
                FindObjectOfType<SaveAndQuit>().GetComponentsInChildren<Button>()[1].GetComponentInChildren<TextMeshProUGUI>().color = 0.5f * Color.white;
            }
        }
    }
    IEnumerator WaitDisp()
    {
        gameObject.SetActive(false);
        yield return null;
        // Waits at least one frame, then until no RoBot is left in the scene, before showing the
        // bubble and making its copies.
        while (FindObjectOfType<RoBot>() != null)
        {
            yield return null;
        }
        gameObject.SetActive(true);
        if (tm != null)
        {
            tm.text = LocalizationManager.instance.GetLocalizedValue(textkey, tm);//put the text into the bubble
        }
        foreach (string s in tocopymultiple)//only opened at the end of trial for first fight, weird left to right disposition of different buttons for convincing.
        {
            Copy(s);
            current++;
        }
    }
    void Copy(string tocopy2)
    {
        GameObject tobecopied=null;//the original object into the game
        // Two names come from player state rather than a scene lookup: CurrentSector uses the
        // current planet's sector object, and CurrentPlanete picks the SecteurView button at the
        // index of the planet's number in its sector list.
        if (tocopy2=="CurrentSector")
        {
            tobecopied = GameStateController.Instance.perso.currentPlanet.secteur.gameObject;
            // For sectors 2 and 3 the bubble's horizontal anchors are mirrored: anchorMin.x 0.1
            // and anchorMax.x 0.4 become 0.6 and 0.9.
            if (GameStateController.Instance.perso.currentPlanet.secteur.number == 2|| GameStateController.Instance.perso.currentPlanet.secteur.number == 3)
            {
                RectTransform tm2 = (RectTransform)tm.transform.parent;
                float newanchorleft = 1 - tm2.anchorMin.x;
                float newanchorright = 1 - tm2.anchorMax.x;
                tm2.anchorMax = new Vector2(newanchorleft, tm2.anchorMax.y);
                tm2.anchorMin = new Vector2(newanchorright, tm2.anchorMin.y);
                tm2.sizeDelta = new Vector2(0, 0);
            }
        }
        else if (tocopy2 == "CurrentPlanete")
        {
            tobecopied = FindObjectOfType<SecteurView>().buts[GameStateController.Instance.perso.currentPlanet.secteur.Planetes.IndexOf(GameStateController.Instance.perso.currentPlanet.number)].gameObject;
        }
        else
        {
            tobecopied = GameObject.Find(tocopy2);
        }
        // Passing true keeps the copy at the original's world position under this bubble.
        GameObject obj = Instantiate(tobecopied, transform, true);
        // The anchors are rebuilt as screen fractions: an original centred at (960,540) on
        // 1920x1080, 192 wide and 108 high, gives centre (0.5,0.5) and anchors (0.45,0.45) to
        // (0.55,0.55); sizeDelta zero then makes the copy fill them.
        Vector2 orgcenter = new Vector2(tobecopied.transform.position.x / Screen.width, tobecopied.transform.position.y / Screen.height);
        float haut = ((RectTransform)tobecopied.transform).rect.height/Screen.height;
        float large = ((RectTransform)tobecopied.transform).rect.width / Screen.width;
        ((RectTransform)obj.transform).anchorMax = orgcenter + 0.5f * new Vector2(large, haut);//try to desing the copy (almost same size and anchors)
        ((RectTransform)obj.transform).anchorMin = orgcenter - 0.5f * new Vector2(large, haut);
        ((RectTransform)obj.transform).anchoredPosition = new Vector2(0.5f, 0.5f);
        // Index 1 puts the copy right after the bubble's first child; the highlight later takes
        // index 2, above it.
        obj.transform.SetSiblingIndex(1);
        ((RectTransform)obj.transform).sizeDelta = new Vector2(0, 0);

        // Button copies get their clicks redirected through DealWithListeners, except inside the
        // four panels and for the Oui, Non and NSPP answers, whose copies stay as cloned.
        if (obj.GetComponent<Button>() != null && tocopy != "Analyste" && tocopy != "Geopolitique" && tocopy != "Diplomatie" && tocopy != "Stratege" && tocopy2 != "Non" && tocopy2 != "Oui" && tocopy2 != "NSPP")
        {
            DealWithListeners(obj.GetComponent<Button>(), tobecopied.GetComponent<Button>());
        }
        // Destroy only takes effect at the end of the frame, so Puttbn waits a frame before
        // turning the copy into a button that adds 1 to the original slider's value and closes the
        // bubble.
        if (tocopy2 == "FuckingSlider")
        {
            Destroy(obj.GetComponent<Slider>());
            StartCoroutine(Puttbn(obj, tobecopied));
        }
        // For Tuto23's first five copies, toggling a copy flips the original toggle's isOn.
        if (name == "Tuto23(Clone)" && current<5)
        {
            obj.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool p) { tobecopied.GetComponent<Toggle>().isOn = !tobecopied.GetComponent<Toggle>().isOn; });
        }
        // The copied slider runs Pub.RoundMe and mirrors its value into the original, Pub.sd is
        // pointed at the copy, and the original stays hidden until it is reactivated.
        if (tocopy2 == "PubSlider")
        {
            obj.GetComponent<Slider>().onValueChanged.AddListener(FindObjectOfType<Pub>().RoundMe);
            obj.GetComponent<Slider>().onValueChanged.AddListener(delegate (float p) { tobecopied.GetComponent<Slider>().value=p; });
            FindObjectOfType<Pub>().sd = obj.GetComponent<Slider>();
            tobecopied.SetActive(false);
            toreactive = tobecopied;
        }
        if (tocopy2 == "Oui" || tocopy2 == "Non" || tocopy2 == "NSPP")
        {
            // Answer copies take the original's current font size, and auto sizing is turned off
            // on both so their text sizes stay equal.
            obj.GetComponentInChildren<TextMeshProUGUI>().fontSize = tobecopied.GetComponentInChildren<TextMeshProUGUI>().fontSize;
            obj.GetComponentInChildren<TextMeshProUGUI>().enableAutoSizing = false;
            tobecopied.GetComponentInChildren<TextMeshProUGUI>().enableAutoSizing = false;
        }
        // The original Dragger is hidden; WaitLong or OnDestroy shows it again.
        if (tocopy2 == "Dragger")
        {
            tobecopied.SetActive(false);
            toreactive = tobecopied;
        }

        if (tm != null)//in case of an horizontal bubble instead of the normal one (for planet left)
        {
            RectTransform tm2 = (RectTransform)tm.transform.parent;
            // A copy centred on the left half of the screen mirrors the bubble's horizontal
            // anchors as above; a second mirror in the same bubble (sector 2 or 3 with a left
            // copy, or several left copies) flips them back.
            if (((RectTransform)obj.transform).position.x < Screen.width / 2)
            {
                float newanchorleft = 1 - tm2.anchorMin.x;
                float newanchorright = 1 - tm2.anchorMax.x;
                tm2.anchorMax = new Vector2(newanchorleft, tm2.anchorMax.y);
                tm2.anchorMin = new Vector2(newanchorright, tm2.anchorMin.y);
                tm2.sizeDelta = new Vector2(0, 0);
            }
        }


        
        if (LightOn)
        {//highlighter above copied
            // The highlight goes to index 2 and takes the copy's pivot, anchors, position, size
            // and rotation; when Clignote2.bigger is set, its papa also points at the copy.
            GameObject h = Instantiate(lighter, transform);
            if (h.GetComponent<Clignote2>().bigger)
            {
                h.GetComponent<Clignote2>().papa = obj.transform;
            }
            ((RectTransform)h.transform).pivot = ((RectTransform)obj.transform).pivot;
            ((RectTransform)h.transform).anchorMax = ((RectTransform)obj.transform).anchorMax;
            ((RectTransform)h.transform).anchorMin = ((RectTransform)obj.transform).anchorMin;
            h.transform.SetSiblingIndex(2);
            ((RectTransform)h.transform).position = ((RectTransform)obj.transform).position;
            ((RectTransform)h.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, ((RectTransform)obj.transform).rect.width);
            ((RectTransform)h.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, ((RectTransform)obj.transform).rect.height);
            h.transform.eulerAngles = obj.transform.eulerAngles;
            if (obj.GetComponent<Image>()!=null)
            {
                if (obj.GetComponent<Image>().sprite != null)
                {
                    // The copy's sprite texture becomes the soft mask, so the highlight takes the
                    // sprite's shape.
                    h.GetComponent<RandomchaosLtd.SAUIM.SoftMaskScript>().AlphaMask = obj.GetComponent<Image>().sprite.texture;
                    if (tobecopied.GetComponent<Image>().preserveAspect)
                    {
                        // ri is the texture's aspect ratio in screen-fraction units: a 200x100
                        // texture on 1920x1080 gives ri = 200*1080/(100*1920) = 1.125.
                        float ri = (float)h.GetComponent<RandomchaosLtd.SAUIM.SoftMaskScript>().AlphaMask.width * (float)Screen.height / ((float)h.GetComponent<RandomchaosLtd.SAUIM.SoftMaskScript>().AlphaMask.height * (float)Screen.width);
                        // For Tuto23 before the seventh copy, the mask comes from the sprite of
                        // the original's first child instead.
                        if (name == "Tuto23(Clone)" && current < 6)
                        {
                            h.GetComponent<RandomchaosLtd.SAUIM.SoftMaskScript>().AlphaMask = tobecopied.transform.GetChild(0).GetComponent<Image>().sprite.texture;
                        }
                        Vector2 col = ((RectTransform)obj.transform).anchorMax;
                        Vector2 row = ((RectTransform)obj.transform).anchorMin;
                        // The anchor box is shrunk to ratio ri around its centre: anchors x 0.4 to
                        // 0.6 and y 0.4 to 0.5 give a ratio of 2, above 1.125, so the width
                        // becomes 1.125*0.1 = 0.1125, from 0.44375 to 0.55625; otherwise the
                        // height is cut to width/ri.
                        if ((col.x - row.x) / (col.y - row.y) > ri)
                        {
                            float centerx = (col.x + row.x) / 2;
                            col = new Vector2(centerx + 0.5f * ri * (col.y - row.y), col.y);
                            row = new Vector2(centerx - 0.5f * ri * (col.y - row.y), row.y);
                        }
                        else
                        {
                            float centery = (col.y + row.y) / 2;
                            col = new Vector2(col.x, centery + 0.5f * (col.x - row.x) / ri);
                            row = new Vector2(row.x, centery - 0.5f * (col.x - row.x) / ri);
                        }
                        ((RectTransform)h.transform).anchorMax = col;
                        ((RectTransform)h.transform).anchorMin = row;
                    }
                }
                // A Dragger copy carries its highlight as a child, and WaitLong runs on
                // GameStateController so the wait goes on after this bubble is deactivated.
                if (obj.GetComponent<Dragger>()!=null)
                {
                    h.transform.SetParent(obj.transform);
                    GameStateController.Instance.StartCoroutine(WaitLong(obj.GetComponent<Dragger>()));
                }
            }
            else if (tocopy2=="FuckingSlider")
            {
                h.GetComponent<Image>().preserveAspect = true;
                h.GetComponent<Image>().sprite = toputonlighter;
            }
            // Clicking the Gotojournalnoir copy's button closes the bubble; a text copy blinks
            // through ClignoteTxt instead, and its highlight is destroyed.
            if (tocopy2 == "Gotojournalnoir")//link openning and quitting of temp journal, done with cocotte emphasis
            {
                obj.GetComponentInChildren<Button>().onClick.AddListener(delegate
                {
                    DoDestroy();
                });
            }
            else if (obj.GetComponent<TextMeshProUGUI>() != null)
            {
                StartCoroutine(ClignoteTxt(obj.GetComponent<TextMeshProUGUI>()));
                Destroy(h);
            }

            // For Tuto2, copies whose name ends in actif are set to scale 1 and made clickable,
            // calling OnClick on the InfoLeader two levels above the original.
            if (name == "Tuto2(Clone)" && tocopy2.EndsWith("actif"))
            {
                obj.transform.localScale = Vector3.one;
                obj.AddComponent<Button>();
                obj.GetComponent<Image>().raycastTarget = true;
                obj.GetComponent<Button>().onClick.AddListener(delegate
                {
                    tobecopied.transform.parent.parent.GetComponent<InfoLeader>().OnClick();
                });
            }
        }

        
    }
    IEnumerator Puttbn(GameObject obj, GameObject tobecopied)
    {
        // One frame lets the Slider destroyed in Copy be gone before the Button is added.
        yield return null;
        obj.AddComponent<Button>();
        obj.GetComponent<Button>().onClick.AddListener(delegate { tobecopied.GetComponent<Slider>().value += 1; });
        obj.GetComponent<Button>().onClick.AddListener(DoDestroy);
    }
    IEnumerator ClignoteTxt(TextMeshProUGUI txt)
    {
        while (true)
        {//highlighting text, which is only for content itself (to learn), not for planets or direct consequences
            // Green and blue swing between 0.3 and 0.9 with sin(2t), about a 3.14 s cycle, while
            // red stays at 1, giving a pulsing reddish tint; the loop runs until this bubble is
            // disabled or destroyed.
            float dg = 0.6f + 0.3f * Mathf.Sin(2 * Time.time);
            txt.color = new Color(1, dg, dg, 0.8f);
            yield return null;
        }
    }
    /// <summary>
    /// Waits until the conference count reaches 1, then hides the bubble and shows the original
    /// Dragger, and waits for Conference.nb to reach 6. After 0.8 s it replaces any CardPanelSit
    /// with a new situation card for the current planet and destroys the bubble, whose OnDestroy
    /// starts the next step.
    /// </summary>
    IEnumerator WaitLong(Dragger drag)
    {
        while (drag.conf.nb<1)
        {
            yield return null;
        }
        gameObject.SetActive(false);
        toreactive.SetActive(true);
        toreactive = null;
        while (FindObjectOfType<Conference>().nb<6)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.8f);
        if (FindObjectsOfType<CardPanelSit>().Length==0)
        {
            FindObjectOfType<SituationCardManager>().SpitAcard(GameStateController.Instance.perso,GameStateController.Instance.perso.currentPlanet,0);
        }
        else
        {
            Destroy(FindObjectOfType<CardPanelSit>().gameObject);
            FindObjectOfType<SituationCardManager>().SpitAcard(GameStateController.Instance.perso, GameStateController.Instance.perso.currentPlanet, 0);
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Runs the same sequence, starting from a Conference, with no hidden original to show again.
    /// </summary>
    IEnumerator WaitLong(Conference conf)
    {
        while (conf.nb < 1)
        {
            yield return null;
        }
        gameObject.SetActive(false);
        while (conf.nb < 6)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.8f);
        if (FindObjectsOfType<CardPanelSit>().Length == 0)
        {
            FindObjectOfType<SituationCardManager>().SpitAcard(GameStateController.Instance.perso, GameStateController.Instance.perso.currentPlanet, 0);
        }
        else
        {
            Destroy(FindObjectOfType<CardPanelSit>().gameObject);
            FindObjectOfType<SituationCardManager>().SpitAcard(GameStateController.Instance.perso, GameStateController.Instance.perso.currentPlanet, 0);
        }
        Destroy(gameObject);
    }
    void DealWithListeners(Button but,Button but2)
    {
        // A new event drops the listeners the copy was cloned with; a click then invokes the
        // original's onClick first and closes the bubble second.
        but.onClick = new Button.ButtonClickedEvent();
        but.onClick.AddListener(but2.onClick.Invoke);
        but.onClick.AddListener(DoDestroy);
    }
    /// <summary>
    /// Tuto14, 19 and 20 close with a fade through DDestroy. Otherwise it destroys the grandparent,
    /// or else the parent, if that object's name starts with Tuto, and else this object;
    /// Substring(0, 4) needs those names to be at least four characters long.
    /// </summary>
    public void DoDestroy()//destroy self, but no the clone launched button, if not all the answer button + the content one would disappear
    {
        if (name == "Tuto14(Clone)" || name == "Tuto19(Clone)" || name == "Tuto20(Clone)")
        {
            StartCoroutine(DDestroy());
        }
        else if (transform.parent.parent != null && transform.parent.parent.gameObject.name.Substring(0, 4).Equals("Tuto"))
        {
            Destroy(transform.parent.parent.gameObject);
        }
        else if (transform.parent.gameObject.name.Substring(0, 4).Equals("Tuto"))
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public IEnumerator DDestroy()
    {
        // Removes every Image under the bubble except the first one found, which may be the
        // bubble's own Image, waits 1 s, then removes the bubble by the same rules as DoDestroy.
        int k2 = 0;
        foreach (Image it in transform.GetComponentsInChildren<Image>())//transition because too sudden
        {
            if (k2 > 0)
            {
                Destroy(it.gameObject);
            }
            k2++;
        }
        yield return new WaitForSeconds(1f);
        if (transform.parent.parent != null && transform.parent.parent.gameObject.name.Substring(0, 4).Equals("Tuto"))
        {
            Destroy(transform.parent.parent.gameObject);
        }
        else if (transform.parent.gameObject.name.Substring(0, 4).Equals("Tuto"))
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void DestroyRobot()
    {
        // Removes the text's parent object, the bubble frame, and leaves the copies in place.
        if (tm!=null)
        {
            Destroy(tm.transform.parent.gameObject);
        }
    }
    private void OnDestroy()
    {
        // Every destroyed bubble asks TutoManager to create the next step, so the steps chain one
        // after another.
        FindObjectOfType<TutoManager>().Create();
        if (toreactive!=null)
        {
            toreactive.SetActive(true);
        }
    }
}
