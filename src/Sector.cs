using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Sector : MonoBehaviour
{
    /// <summary>
    /// liste des planètes du secteurs (indices globaux!)
    /// </summary>
    public List<int> Planetes;

    /// <summary>
    /// liste des voisins du secteurs
    /// </summary>
    public List<int> neighbors;
    public int number;

    /// <summary>
    /// où mettre le nom du secteur
    /// </summary>
    public TextMeshProUGUI nom;

    /// <summary>
    /// en attendant les frmaes suivantes
    /// </summary>
    public SecteurDealer sv;
    public Sprite selected;
    public Sprite nonselected;
    public string key;

    // Start is called before the first frame update
    void Start()
    {
        // Transparent parts below alpha 0.05 ignore clicks, so overlapping sector shapes stay
        // separately clickable.
        GetComponent<Image>().alphaHitTestMinimumThreshold = 0.05f;
    }

    /// <summary>
    /// appelé par la carte sur chaque secteur
    /// si c'est le secteur du perso, affiche secteur.png et passe devant
    /// sinon, affiche secteurzoomv2.png
    /// </summary>
    public void Check()
    {
        // Requires perso.currentPlanet to be set; otherwise this throws.
        if (GameStateController.Instance.perso.currentPlanet.secteur == this)
        {//on est dans le secteur
            GetComponent<Image>().sprite = selected;
            // Moves the current sector to sibling slot 6 so it draws above the siblings before it.
            transform.SetSiblingIndex(6);

        }
        else
        {
            GetComponent<Image>().sprite = nonselected;

        }
    }

    public void OnClick()
    {
        // The map is hidden before the sector view is shown and filled.
        GameStateController.Instance.map.gameObject.SetActive(false);
        sv.gameObject.SetActive(true);
        sv.PutSector(this);
    }
}
