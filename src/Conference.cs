/*
 * Runs a six-question press conference for the current player on that player's current planet.
 * StartConference picks six distinct cards and shows the first one. GNQ fades the previous text
 * out, shows the next card, and highlights the stats that card affects. ShowAnswerEffect previews
 * an answer on the stat display. Answer writes the result into the planet's view of the leader and
 * moves to the next card, or ends the conference after the sixth.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UnityEngine;

public class Conference : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI titre, main;

    public List<ConfCard> questions;

    /// <summary>
    /// Index of the current question, from 0 to 5. Answer increments it.
    /// </summary>
    public int nb;

    [SerializeField]
    LeaderStatMono lsm;
    [SerializeField]
    Image raceimg;

    public UnityEngine.U2D.SpriteAtlas spa;

    /// <summary>
    /// Stat-display transforms that the current card affects, rebuilt for each question.
    /// </summary>
    List<Transform> impacted;

    float f;

    Planete pla;
    Player perso;

    public GameObject me;

    public void StartConference()
    {
        MetaDatas.instance.LogConf();
        perso = GameStateController.Instance.perso;
        pla = perso.currentPlanet;


        questions = new List <ConfCard>();
        for (int i = 0; i < 6; i++)
        {
            var q = ConfCardManager.Instance.RandomCard();
            // A duplicate card undoes the increment and draws again, so the loop ends only if at
            // least six distinct cards can be drawn.
            if (!(questions.Contains(q))) { questions.Add(q); }
            else { i--; }
        }

        GoNextQuestion();
        raceimg.sprite = Resources.Load<Sprite>(GameStateController.Instance.perso.currentPlanet.race.sprite);
    }

    public void GoNextQuestion()
    {
        StartCoroutine(GNQ());
    }

    IEnumerator GNQ()
    {
        float t = Time.time;
        // The first question appears without a fade-out.
        if (nb != 0)
        {
            while (Time.time - t < 0.8f)
            {
                // Fades from full white to black and transparent over 0.8 s; the factor is (0.8 -
                // elapsed)/0.8, 1 at start and 0 at 0.8 s.
                titre.color = (0.8f - Time.time + t) / 0.8f * Color.white;
                main.color = (0.8f - Time.time + t) / 0.8f * Color.white;
                yield return null;
            }
        }

        titre.color = Color.clear;
        ConfCard currentQuestion = questions[nb];

        titre.text = (nb + 1).ToString() + "/6";
        main.text = LocalizationManager.instance.GetLocalizedValue(currentQuestion.TxtKey,main);

        impacted = new List<Transform>();

        // Redraws the stats from the planet's view of this leader before the colors are set.
        lsm.Create(pla.AllLeadersview[perso.ld.number],pla.Personnalview);

        int i = 0;
        foreach (var item in currentQuestion.LeaderStats)
        {
            // A zero entry means the card does not touch that stat, so it is grayed. Any other
            // value is highlighted and recorded as impacted.
            if (item == 0)
            {
                lsm.Field(i).color = Color.gray;
                lsm.Unders[i].color = Color.gray;

            }
            else
            {
                lsm.Field(i).color = new Color(146f / 255f, 221f / 255f, 235f / 255f);
                lsm.Unders[i].color = new Color(146f / 255f, 221f / 255f, 235f / 255f);

                impacted.Add(lsm.Unders[i].transform);
                impacted.Add(lsm.Field(i).transform);
            }

            i++;
        }


        t = Time.time;
        while (Time.time - t < 1)
        {
            // The factor is the elapsed time, so the text fades in from clear to white over 1 s;
            // at 0.5 s it is half white with alpha 0.5.
            titre.color = (Time.time - t) * Color.white;
            main.color = (Time.time - t) * Color.white;
            yield return null;
        }

        titre.color = Color.white;

        yield return null;
    }

    public void ShowAnswerEffect(bool effec,bool yes,bool forceyes)
    {
        // Preview happens only if geopol is positive or forceyes is set; otherwise the display
        // stays as it is.
        if (perso.geopol > 0 || forceyes) { 
        if (effec) { LeaderStats ls = questions[nb].effect();

            // A "no" answer previews the negated card effect.
            if (!yes) { ls = GameStateController.Instance.MinusStats(ls); }
            lsm.ShowEffect(GameStateController.Instance.SumStats(pla.AllLeadersview[perso.ld.number], ls), pla.AllLeadersview[perso.ld.number]);
        }
        else
        {
            // Without an effect to show, the display is redrawn from the current stats, which
            // clears any preview.
            lsm.Create(pla.AllLeadersview[perso.ld.number],pla.Personnalview);
        } }
    }

    public void Answer(ConfCard q, bool yes)
    {
        LeaderStats ls = q.effect();
        
        // A "no" answer applies the negated effect. The card passed in is used, not questions[nb].
        if (!yes) { ls = GameStateController.Instance.MinusStats(q.effect()); }
        
        pla.AllLeadersview[perso.ld.number] = GameStateController.Instance.SumStats(pla.AllLeadersview[perso.ld.number], ls);
        
        nb++;
        if (nb < 6) { GoNextQuestion(); }
        else { GameStateController.Instance.StartCoroutine(WaitAndEndConf()); }
    }

    public IEnumerator WaitAndEndConf()
    {
        lsm.Create(pla.AllLeadersview[perso.ld.number],pla.Personnalview);

        yield return new WaitForSeconds(0.2f);    
        
        // DoEndConf also runs on GameStateController, so it keeps going after me is destroyed.
        GameStateController.Instance.StartCoroutine(FindObjectOfType<PlaneteView>().DoEndConf());


        Destroy(me);
    }

    
}
