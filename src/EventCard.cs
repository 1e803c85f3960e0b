/*
 * Asset that stores the text keys, event type, impacted gauge index and sprite of one event card;
 * it holds data only.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "EventCard")]
public class EventCard : ScriptableObject
{

    [SerializeField]
    public string TxtKey;
    [SerializeField]
    public string TitleKey;
    [SerializeField]
    public string explkey;
    [SerializeField]
    public eventtypes type;
    [SerializeField]
    public int impactedjauge;
    [SerializeField]
    public Sprite sp;
}
