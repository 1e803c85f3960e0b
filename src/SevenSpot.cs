using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// sert a mettre le nombre de sector dans les cases avec des boutons vers les bons secteurs
/// appelé par planetview
/// </summary>
class SevenSpot : MonoBehaviour
{
    [SerializeField]
    private List<TextMeshProUGUI> l1;
    [SerializeField]
    private List<Image> l2;
    /* Sert a mettre les 7 spot avec les sector, fuel, money, unlocks et wall
    peut mettre les images ET le texte */
    public void PutStuff(List<string> t1, List<Sprite> t2)
    {
        // The slot count comes from l1 when texts are given, else from l2; with both lists given,
        // images past l1.Count are left untouched.
        int rank = 0;
        if (t1 != null)
        {
            rank = l1.Count;
        }
        else
        {
            rank = l2.Count;

        }
        for (int i = 0; i < rank; i++) //on met l'affichage aux bonnes valeurs
        {

            if (t2 != null && l2.Count > i && l2[i] != null)
            {
                if (t2.Count > i)
                {
                    l2[i].gameObject.SetActive(true);
                    l2[i].sprite = t2[i];
                }
                else
                {
                    l2[i].gameObject.SetActive(false);
                }
            }

            // A slot is hidden when its text is missing or empty; a null slot or null list is
            // skipped.
            if (t1 != null && l1.Count > i && l1[i] != null)
            {
                if (t1.Count > i && t1[i] != string.Empty)
                {

                    l1[i].gameObject.SetActive(true);
                    l1[i].text = t1[i];
                }
                else
                {
                    l1[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
