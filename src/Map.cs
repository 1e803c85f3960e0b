/*
 * Holds the planets, sectors and player of the map, and creates the planet view from its prefab on
 * first use, as a sibling of the map under the same parent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Map : MonoBehaviour
{
    public GameObject planeteviewprefab;
    private GameObject _planeteview;
    public GameObject planeteview { get { if (_planeteview == null) { _planeteview = Instantiate(planeteviewprefab, transform.parent); } return _planeteview; } }
    public GameObject sectorview;
    public List<Planete> planetes = new List<Planete>();
    public List<Sector> sectors = new List<Sector>();
    public Player player;
    [SerializeField]
    private GameStateController state;

    // Start is called before the first frame update
    void Start()
    {
        // Square whose side is 90% of the screen height.
        GetComponent<RectTransform>().sizeDelta = new Vector2(0.9f * Screen.height, 0.9f * Screen.height);
    }

}
