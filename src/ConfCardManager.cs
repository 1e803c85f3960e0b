using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the press conference questions. Conference draws six different ones, so at least six
/// are needed.
/// </summary>
public class ConfCardManager : MonoBehaviour
{
    public static ConfCardManager Instance;

    public List<ConfCard> AllCards;

    void Awake()
    {
        Instance = this;
    }

    public ConfCard RandomCard()
    {
        return AllCards[Random.Range(0, AllCards.Count)];
    }
}
