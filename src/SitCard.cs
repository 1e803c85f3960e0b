/*
 * Asset that stores the text keys, situation type, an integer value and a sprite for one situation
 * card; it holds data only.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SitCard")]
public class SitCard : ScriptableObject
{

    [SerializeField]
    public string TxtKey;
    [SerializeField]
    public string TitleKey;
    [SerializeField]
    public string explkey;
    [SerializeField]
    public situationtypes type;
    [SerializeField]
    public int value;
    [SerializeField]
    public Sprite sp;

}
