/*
 * Asset that describes a race: a description key, two stat lists, a level and a sprite name
 * string.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Race")]
public class Race : ScriptableObject
{
    [SerializeField]
    public string desckey;
    /// <summary>
    /// PlaneteInfo2 turns LeaderStats and LeaderStatsinit into LeaderStats objects, so each list
    /// needs at least five entries; lvl indexes ValuesPla.
    /// </summary>
    public List<int> LeaderStats;
    [SerializeField]
    public List<int> LeaderStatsinit;
    [SerializeField]
    public int lvl;
    public string sprite;
}
