/*
 * Shows one portrait button per AI player and wires each one to the BadPanel action picked by the
 * effet code. Players whose daydefended is above zero get a protection overlay and no handler.
 * Leftover slots among the five buttons are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class ChooseTarget : MonoBehaviour
{
    public List<Button> planetes, perso;
    public Transform parentperso, parentplanete;

    public GameObject protec;
    public List<Image> logos;

    public void ChoosePlayer(int effet,BadPanel bp)
    {
        // Switches the view from the planet list to the character list.
        parentplanete.gameObject.SetActive(false);
        parentperso.gameObject.SetActive(true);

        List<Player> players = new List<Player>();
        foreach (KeyValuePair<Player, float> item in FindObjectOfType<GameStateController>().list)
        {
            // Only players with ia set become targets.
            if (item.Key.ia) { players.Add(item.Key); }
        }
        int i = 0;
        foreach (var item in players)
        {
            // Per-iteration copies, so each listener keeps its own player and slot.
            var item1 = item;
            int j = i;
            logos[j].sprite = item1.ld.logoactif;

            if (item1.pd.daydefended <= 0)
            {
                // Sets the second Image found in the button's hierarchy, which is the one the
                // portrait sprite goes on.
                perso[j].GetComponentsInChildren<Image>()[1].sprite = item1.ld.sprite;
                // Codes 0 to 5 each pick one BadPanel action. Any other code adds only the closing
                // listener.
                if (effet == 0)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoProbleme(item1); });
                }
                else if (effet == 1)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoDebat(item1); });
                }
                else if (effet == 2)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoAccident(item1); });
                }
                else if (effet == 3)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoDiffamationSectorielle(item1); });
                }
                else if (effet == 4)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoDiffamation(item1); });
                }
                else if (effet == 5)
                {
                    perso[j].onClick.AddListener(delegate { bp.DoCatastrophe(item1); });
                }


                // Added after the action listener, so the action runs before this panel is
                // destroyed.
                perso[j].onClick.AddListener(delegate { Destroy(this.gameObject); });
            }
            else
            {
                perso[j].GetComponentsInChildren<Image>()[1].sprite = item1.ld.sprite;
                // A protected player gets the overlay and no click handler.
                Instantiate(protec, perso[j].GetComponentsInChildren<Image>()[1].transform);
            }

            
            i += 1;
            
            
        }
        // Slots from the number of listed players up to index 4 are hidden. With three AI players,
        // slots 3 and 4 are hidden.
        for (int j = i; j < 5; j++)
        {
            perso[j].gameObject.SetActive(false);
        }
    }

    public void DoDestroy()
    {
        Destroy(this.gameObject);
    }
}
