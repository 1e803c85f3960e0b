/*
 * Defines an asset type, created from the editor's Create menu, that stores two localization keys,
 * a sprite, a secret flag, one integer and a set of independent boolean flags, with no behaviour
 * of its own.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Achievment")]
public class Achievment : ScriptableObject
{

    [SerializeField]
    public string TxtKey;
    [SerializeField]
    public string TitleKey;
    public Sprite sp;
    public bool secret;

    public int usableint;

    /// <summary>
    /// Each flag below is a separate serialized field and no code here makes them exclusive, so one
    /// asset may set several at once.
    /// </summary>
    public bool leaderfinish;
    public bool coupbasfait;
    public bool coupbassubit;
    public bool coupbasreussi;
    public bool coupbasesquive;
    public bool coupbasec;
    public bool planetevisitedsector;
    public bool planetevisited;
    public bool allleaderefinished;
    public bool gameplayed;
    public bool gamefinished;
    public bool gamewon;
    public bool lessmoney;
    public bool moremoney;
    public bool prisonday;
    public bool maxplanete;
    public bool fourcons;
    public bool threesits;
    public bool hundredper;

}
