using UnityEngine;

/// <summary>
/// Back button: the planet view goes back to its sector, a sector back to the galaxy map.
/// </summary>
public class ToggleMap : MonoBehaviour
{
    public void OnClickDeZoom()
    {
        Map map = GameStateController.Instance.map;
        // The planet view is looked up, not read from map.planeteview, which would create it.
        if (FindObjectOfType<PlaneteView>() != null)
        {
            map.planeteview.SetActive(false);
            map.sectorview.SetActive(true);
            map.sectorview.GetComponent<SecteurDealer>().PutSector(GameStateController.Instance.perso.currentPlanet.secteur);
        }
        else if (map.sectorview.activeSelf)
        {
            map.sectorview.SetActive(false);
            map.gameObject.SetActive(true);
        }
    }
}
