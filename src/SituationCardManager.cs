using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Situation cards: drawn after some press conferences (and at start from the leader's startsit),
/// each changes one thing for a player or its planet.
/// </summary>
public class SituationCardManager : MonoBehaviour
{
    public List<SitCard> AllEvents;
    public GameObject cardpanel;

    public void SpitAcard(Player perso, Planete pla)
    {
        SpitAcard(perso, pla, Random.Range(0, AllEvents.Count));
    }

    /// <summary>
    /// Shows card i to the human in a CardPanelSit, then applies it.
    /// </summary>
    public void SpitAcard(Player perso, Planete pla, int i)
    {
        SitCard card = AllEvents[i];
        CardPanelSit cps = Instantiate(cardpanel, FindObjectOfType<Canvas>().transform).GetComponent<CardPanelSit>();
        cps.titre.text = LocalizationManager.instance.GetLocalizedValue(card.TitleKey, cps.titre);
        cps.main.text = LocalizationManager.instance.GetLocalizedValue(card.TxtKey, cps.main);
        cps.opt.text = LocalizationManager.instance.GetLocalizedValue(card.explkey, cps.opt);
        Resolve(card, perso, pla, true);
    }

    public void SpitAcardIA(Player perso, Planete pla)
    {
        Resolve(AllEvents[Random.Range(0, AllEvents.Count)], perso, pla, true);
    }

    /// <summary>
    /// Applies the card to the player, or to the planet for the three planet blocks. show puts it
    /// in the player's own news.
    /// </summary>
    public void Resolve(SitCard card, Player perso, Planete pla, bool show)
    {
        switch (card.type)
        {
            case situationtypes.money: perso.tune += card.value; break;
            case situationtypes.infamie: perso.infamie += card.value; break;
            case situationtypes.dayblock:
                perso.dayblock += card.value;
                // The human's lost days pass at once, as a blocked action's warning passes them.
                if (!perso.ia)
                {
                    GameStateController.Instance.TimePasses();
                }
                break;
            case situationtypes.dayconfblock: pla.pd.dayconfblock = card.value; break;
            case situationtypes.daypubblock: pla.pd.daypubblock = card.value; break;
            case situationtypes.dayleveeblock: pla.pd.dayleveeblock = card.value; break;
            case situationtypes.nextravelshort: perso.pd.nextravelshort = true; break;
            case situationtypes.doublenextlevee: perso.pd.doublenextlevee = true; break;
            case situationtypes.nextcomfree: perso.pd.nextcomfree = true; break;
            case situationtypes.comreduc: perso.pd.comreduc = true; break;
            case situationtypes.reducinfamie: perso.pd.reducinfamie = true; break;
            case situationtypes.daydefended: perso.pd.daydefended = card.value; break;
            case situationtypes.hyperdrive: perso.pd.hyperdrive = true; break;
            case situationtypes.cancelnextconf: perso.cancelnextconf = true; break;
            case situationtypes.crewreb: perso.crewreb = true; break;
            case situationtypes.analyst: perso.analyst = card.value; break;
            case situationtypes.geopol: perso.geopol = card.value; break;
            case situationtypes.diplomate: perso.diplomate = card.value; break;
        }
        // An open planet view shows at once what the card now blocks or allows.
        if (FindObjectOfType<PlaneteView>() != null)
        {
            FindObjectOfType<PlaneteView>().CheckButtons();
        }
        // Situations holds each card index once and SituationsKeyNb, at the same place, how many
        // times it came.
        int i = AllEvents.IndexOf(card);
        if (perso.Situations.Contains(i))
        {
            perso.SituationsKeyNb[perso.Situations.IndexOf(i)]++;
        }
        else
        {
            perso.Situations.Add(i);
            perso.SituationsKeyNb.Add(1);
        }
        if (show)
        {
            FluxStock.Instance.CreateNewPlayerFlux(LocalizationManager.instance.GetLocalizedValue(perso.ld.name) + " : " + LocalizationManager.instance.GetLocalizedValue(card.TitleKey), perso, 0);
        }
        // threesits counts the human's situation cards in this game, the starting one included.
        if (!perso.ia)
        {
            foreach (Achievment a in MetaDatas.instance.achievs)
            {
                if (a.threesits && perso.SituationsKeyNb.Sum() >= a.usableint)
                {
                    MetaDatas.instance.SA(a);
                }
            }
        }
    }
}
