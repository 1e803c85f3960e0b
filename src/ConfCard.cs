/*
 * Asset that holds a text key and an integer list, which effect() turns into a clamped
 * LeaderStats.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "ConfCard")]
public class ConfCard : ScriptableObject
{

    [SerializeField]
    public string TxtKey;
    [SerializeField]
    public List<int> LeaderStats;

    public LeaderStats effect()
    {
        // Builds a fresh object on each call, so the list needs at least five entries.
        return new LeaderStats(LeaderStats);
    }

}
