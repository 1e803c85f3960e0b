using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SecteurDealer : MonoBehaviour
{
    /// <summary>
    /// le prefab pour les 3 types de secteur
    /// </summary>
    public List<GameObject> Sectors;

    /// <summary>
    /// le prefab instancié courant
    /// </summary>
    public GameObject current;

    public Map map;
    public GameStateController gs;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// destroys current
    /// creates a prefab corresponding to its type inside current
    /// </summary>
    /// <param name="sec"></param>
    public void PutSector(Sector sec)
    {
        if (current != null)
        {
            // Destroy takes effect at frame end, so the old view still exists while the new one is
            // built.
            Destroy(current);
        }
        // The prefab is picked by its first six name characters matching the sector's; shorter
        // names or no match throw.
        current = Instantiate(Sectors.Where(p=>p.name.Substring(0,6)==sec.name.Substring(0,6)).ElementAt(0),this.transform);
        // gs and map must be set before PutSector runs on the view.
        current.GetComponent<SecteurView>().gs = this.gs;
        current.GetComponent<SecteurView>().map = this.map;
        current.GetComponent<SecteurView>().PutSector(sec);
    }
}
