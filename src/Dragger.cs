/*
 * Lets the player answer a conference question card by dragging it onto yes, no or joker targets,
 * or by pressing the Yes, No and Joker buttons. OnBeginDrag records where the card and pointer
 * start. OnDrag then moves the card within clamped bounds and lights whichever target is within
 * dist. OnEndDrag or a button starts the Answer coroutine, which blocks clicks, plays a sound
 * chosen by how the answer changes a CompLeaderStats score, blinks the chosen target three times
 * and advances the conference. The jokers counter is shared by the drag and button paths and is
 * only spent inside Answer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI; 
using TMPro;
using System.Collections;

// Fonction qui gère le glissement de la carte de conférence
public class Dragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    // Position de départ dans le déplacement de la carte
    private Vector2 startposition ; 
    // Position initiale de la carte
    private Vector2 initposition ; 

    // Conférence contenant la carte
    public Conference conf;
    // flèches OUI/JOKER/NON
    public Image oui;
    public Image non;
    public Image joker;

    /// <summary>
    /// These two extra sets of indicators are switched together with oui, non and joker, so every
    /// show or hide step in OnDrag and Answer toggles all three sets for a target.
    /// </summary>
    public Image oui2;
    public Image non2;
    public Image joker2;

    public TextMeshProUGUI oui3;
    public TextMeshProUGUI non3;
    public TextMeshProUGUI joker3;

    // Le nombre de jokers restants
    [SerializeField] TextMeshProUGUI jokerint;

    // Bloc qui empêche de cliquer 
    public GameObject ClickBloc;

    // Distance en-dessous de laquelle on sélectionne la flèche lors du Drag
    float dist; 

    /// <summary>
    /// Starts at 2 and is decremented only at the end of a joker Answer; while it is zero, neither
    /// dragging nor the Joker button can choose the joker.
    /// </summary>
    int jokers = 2; 

    // On mémorise la position de la carte et du pointeur au début du déplacement
    public void OnBeginDrag(PointerEventData eventdata)
    {
    	// Both positions are recorded so OnDrag can place the card at its own start plus the
    	// pointer offset, which stops the card from jumping to the pointer.
    	initposition = transform.localPosition;
        startposition = eventdata.position ;
    }
    void Start()
    {   
        jokerint.text = jokers.ToString();
        // A target counts as selected when the card is within 80% of the card's larger side; for
        // example, a 200 by 300 rect gives a dist of 240.
        dist = Mathf.Max(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height)*0.8f;
    	// Setting this here lets OnEndDrag and Answer snap the card back even before any drag has
    	// happened.
    	initposition = transform.localPosition;
    }

     public void OnDrag(PointerEventData eventdata)
    {
    	Vector2 deltapos = eventdata.position - startposition ;

        // The x offset stays within plus or minus the horizontal gap between the drag start and
        // the oui target; with a start x of 400 and oui at 700, it is clamped to -300..300. The y
        // offset is capped at 30 upward and can't go more than 20 below the joker target's height.
        deltapos.x = Mathf.Max(-oui.transform.position.x+ startposition.x, Mathf.Min(deltapos.x, oui.transform.position.x-startposition.x));
        deltapos.y = Mathf.Max(Mathf.Min(deltapos.y, 30f), joker.transform.position.y-startposition.y-20f);

    	transform.localPosition = initposition + deltapos ;

        // All indicators are hidden first so that at most one target's set is lit after this
        // frame.
        oui.gameObject.SetActive(false);
        non.gameObject.SetActive(false);
        joker.gameObject.SetActive(false);

        oui2.gameObject.SetActive(false);
        non2.gameObject.SetActive(false);
        joker2.gameObject.SetActive(false);

        oui3.gameObject.SetActive(false);
        non3.gameObject.SetActive(false);
        joker3.gameObject.SetActive(false);

        // Joker is tested first and only while jokers remain, so it wins when the card is near
        // several targets; with no jokers left, the card falls through to the oui and non checks.
        if (Vector2.Distance(transform.position, joker.transform.position)<dist && jokers>0)
        {
            joker.gameObject.SetActive(true);
            joker2.gameObject.SetActive(true);
            joker3.gameObject.SetActive(true);
            conf.ShowAnswerEffect(false, false, false);
        }
        else if (Vector2.Distance(transform.position, oui.transform.position)<dist)
        {
            oui.gameObject.SetActive(true);
            oui2.gameObject.SetActive(true);
            oui3.gameObject.SetActive(true);
            conf.ShowAnswerEffect(true, true, false);
        }
        else if (Vector2.Distance(transform.position, non.transform.position)<dist)
        {
            non.gameObject.SetActive(true);
            non2.gameObject.SetActive(true);
            non3.gameObject.SetActive(true);
            conf.ShowAnswerEffect(true, false, false);
        }
        else
        {
            // With no target in range, the effect is shown with all flags false.
            conf.ShowAnswerEffect(false, false, false);
        }
    }

    // On remet la carte en place lors du EndDrag, si on a ni sélectionné OUI, NON, JOKER, 
    public void OnEndDrag(PointerEventData eventdata)
    {
        // A drop is handled only while conf.nb is 0 to 5, using the same target tests in the same
        // order as OnDrag.
        if (conf.nb<6)
        {
            var currentquestion = conf.questions[conf.nb];
            if (Vector2.Distance(transform.position, joker.transform.position)<dist && jokers>0)
            {
                StartCoroutine(Answer(currentquestion, true, true));
            }
            else if (Vector2.Distance(transform.position, oui.transform.position)<dist)
            {
                StartCoroutine(Answer(currentquestion, false, true));
            }
            else if (Vector2.Distance(transform.position, non.transform.position)<dist)
            {
                StartCoroutine(Answer(currentquestion, false, false));
            }
            else
            {
                // Dropped away from every target, the card returns to where it was when the drag
                // began.
                transform.localPosition = initposition;
            }
        } 
    }

    public void Yes()
    {
        ConfCard currentquestion = conf.questions[conf.nb];
        // The coroutine is started on GameStateController.Instance rather than on this component.
        GameStateController.Instance.StartCoroutine(Answer(currentquestion, false, true));
    }

    public void No()
    {
        ConfCard currentquestion = conf.questions[conf.nb];
        GameStateController.Instance.StartCoroutine(Answer(currentquestion, false, false));
    }

    public void Joker()
    {
        ConfCard currentquestion = conf.questions[conf.nb];
        // With no jokers left the button does nothing, matching the drag path.
        if (jokers>0)
        {
            GameStateController.Instance.StartCoroutine(Answer(currentquestion, true, true));
        }     
    }

    IEnumerator Answer (ConfCard q, bool jok, bool ans)
    {
        
        AudioManager.instance.PlaySingle(0);
        // The click blocker spawned under the first Canvas found stays until the last line, so the
        // UI gets no input during the blinking and waits.
        var bloc = Instantiate(ClickBloc, FindObjectOfType<Canvas>().transform);

        if (jok)
        {
            AudioManager.instance.PlaySingle(8);
        }
        else
        {
            LeaderStats diffstats;
            // For a no answer, the question's effect is passed through MinusStats before scoring.
            diffstats = q.effect();
            if (!ans)
            {
                diffstats = GameStateController.Instance.MinusStats(diffstats);
            }
        
            var plan = GameStateController.Instance.perso.currentPlanet;
            var p = GameStateController.Instance.perso;
            // The current leader's score is compared before and after adding diffstats: sound 9
            // plays if it doesn't drop, 10 for a drop under 5, and 11 otherwise. For example, 20
            // falling to 17 is a drop of 3 and plays sound 10.
            int curscore = GameStateController.Instance.CompLeaderStats(plan.AllLeadersview[p.ld.number], plan.Personnalview);
            int newscore = GameStateController.Instance.CompLeaderStats(GameStateController.Instance.SumStats(plan.AllLeadersview[p.ld.number], diffstats), plan.Personnalview) ;
            if (curscore<=newscore)
            {
                AudioManager.instance.PlaySingle(9); 
            }   
            else if (curscore-newscore<5)
            {
                AudioManager.instance.PlaySingle(10);
            }
            else
            {
                AudioManager.instance.PlaySingle(11);
            }
        }
        
        // Effet de clignotement
        for (int i=0; i<3 ; i++)
        {    
            // Each of the three passes shows yellow with the chosen target lit for 0.25 s, then
            // white with all targets hidden for 0.08 s, about one second in all.
            GetComponent<Image>().color = Color.yellow; 
            if (jok)
            {
                joker.gameObject.SetActive(true);
                joker2.gameObject.SetActive(true);
                joker3.gameObject.SetActive(true);
                conf.ShowAnswerEffect(false, false, true);
            }
            else if (ans)
            {
                oui.gameObject.SetActive(true);
                oui2.gameObject.SetActive(true);
                oui3.gameObject.SetActive(true);
                conf.ShowAnswerEffect(true, true, true);
            }
            else
            {
                non.gameObject.SetActive(true);
                non2.gameObject.SetActive(true);
                non3.gameObject.SetActive(true);
                conf.ShowAnswerEffect(true, false, true);
            }
            yield return new WaitForSeconds(.25f);

            conf.ShowAnswerEffect(false, false, true);
            GetComponent<Image>().color = Color.white; 

            oui.gameObject.SetActive(false);
            non.gameObject.SetActive(false);
            joker.gameObject.SetActive(false);

            oui2.gameObject.SetActive(false);
            non2.gameObject.SetActive(false);
            joker2.gameObject.SetActive(false);

            oui3.gameObject.SetActive(false);
            non3.gameObject.SetActive(false);
            joker3.gameObject.SetActive(false);

            yield return new WaitForSeconds(.08f);
        }
        
        transform.localPosition = initposition;
        // A joker answer advances conf.nb and spends a joker here; other answers leave progression
        // to conf.Answer.
        if (jok)
        {
            conf.nb++;
            jokers = jokers-1;
            jokerint.text = jokers.ToString(); 
            if (jokers==0)
            {
                // Once the last joker is spent, the parents of joker2 and joker3 are activated.
                joker2.transform.parent.gameObject.SetActive(true);
                joker3.transform.parent.gameObject.SetActive(true);
            }

            // When nb reaches 6, the coroutine waits for WaitAndEndConf to finish; otherwise it
            // shows the next question and waits one second.
            if (conf.nb<6)
            {
                conf.GoNextQuestion();
                yield return new WaitForSeconds(1f);
            }
            else
            {
                yield return GameStateController.Instance.StartCoroutine(conf.WaitAndEndConf());
            }

        }
        else
        {
            conf.Answer(q, ans);
        }
        // Destroying the blocker last keeps clicks blocked through the joker path's waits.
        Destroy(bloc);
    }
}
