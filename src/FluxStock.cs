using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The news feed; the items live in the saved game data.
/// </summary>
public class FluxStock : MonoBehaviour
{
    public static FluxStock Instance;

    public List<Flux> touslesflux { get { return GameStateController.Instance.alldatas.touslesflux; } }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// kind: 0 own news, 1 trick suffered, 2 caught in a trick, 3 event card. The item is dated
    /// with the days left.
    /// </summary>
    public void CreateNewPlayerFlux(string text, Player player, int kind)
    {
        touslesflux.Add(new Flux { text = text, tag = (FluxTag)(6 * kind + player.ld.number), date = GameStateController.Instance.Timeingame });
    }
}
