using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One event card in play at a time, a new one every 20 days. The card in play is kept in the
/// saved game data, and the queries below tell whether it is of a given kind.
/// </summary>
public class EventCardManager : MonoBehaviour
{
    public static EventCardManager instance;

    public List<EventCard> AllEvents;
    public GameObject cardpanel;

    private CardEventDatas ced { get { return GameStateController.Instance.alldatas.ced; } }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Draws the next card, which replaces the one in play, and announces it in a card panel and
    /// in the news.
    /// </summary>
    public void SpitAcard()
    {
        ced.current = Random.Range(0, AllEvents.Count);
        EventCard card = AllEvents[ced.current];
        CardPanel evt = Instantiate(cardpanel, FindObjectOfType<Canvas>().transform).GetComponent<CardPanel>();
        evt.titre.text = LocalizationManager.instance.GetLocalizedValue(card.TitleKey, evt.titre);
        evt.main.text = LocalizationManager.instance.GetLocalizedValue(card.TxtKey, evt.main);
        evt.opt.text = LocalizationManager.instance.GetLocalizedValue(card.explkey, evt.opt);
        FluxStock.Instance.CreateNewPlayerFlux(evt.titre.text, GameStateController.Instance.perso, 3);
    }

    private bool Is(eventtypes t)
    {
        return ced.current >= 0 && AllEvents[ced.current].type == t;
    }

    /// <summary>
    /// The card's impactedjauge alone when it is of that kind, else an empty list.
    /// </summary>
    private List<int> Jauges(eventtypes t)
    {
        List<int> l = new List<int>();
        if (Is(t))
        {
            l.Add(AllEvents[ced.current].impactedjauge);
        }
        return l;
    }

    public bool doublepricecons() { return Is(eventtypes.doublepricecons); }
    public bool reductioncons() { return Is(eventtypes.reductioncons); }
    public bool blakimpact() { return Is(eventtypes.blakimpact); }
    public bool costmove() { return Is(eventtypes.costmove); }
    public bool PayForjournal() { return Is(eventtypes.PayForjournal); }
    public bool isclosedPla(int n) { return Jauges(eventtypes.closedPla).Contains(n); }
    public bool isclosedSector(int i) { return Jauges(eventtypes.closedSector).Contains(i); }
    public List<int> DisableAction() { return Jauges(eventtypes.DisableAction); }
    public List<int> DisableJauges() { return Jauges(eventtypes.DisableJauges); }
    public List<int> MaxJauges() { return Jauges(eventtypes.MaxJauges); }
    public List<int> MinJauges() { return Jauges(eventtypes.MinJauges); }
}
