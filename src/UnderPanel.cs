using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using RandomchaosLtd.SAUIM;
using UnityEngine;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

public class UnderPanel : MonoBehaviour
{
    /// <summary>
    /// Panel seul (au centre)
    /// </summary>
    public Image Main;
    /// <summary>
    /// Child panel 1 (au centre)
    /// </summary>
    public RectTransform child1;
    /// <summary>
    /// Child panel 2 (au milieu)
    /// </summary>
    public RectTransform child2;
    /// <summary>
    /// Child panel 3 (aux coins)
    /// </summary>
    public RectTransform child3;
    private float deltaw;
    private float deltah;

    /* met son sprite en masque sur le boutton (idéalement le meme sprite);
       change sa position anchorMin et anchorMax pour englober le bouton (en gardant las spect ratio)
       rotation pareil
       par contre pour les &positions je peux pas utiliser transform je dois donc recalculer à la mano :'/
       */
    /// <summary>
    /// envoyé par le bouton dans PV.cs.
    /// </summary>
    /// <param name="but"></param>
    /// <param name="daddy"></param>
    /// <param name="anneaux"></param>
    public void PutPlanete(Button but, Transform daddy, bool anneaux)

    {
        //on colle la planet en masque choisie
        Main.GetComponent<SoftMaskScript>().AlphaMask = but.GetComponent<Image>().sprite.texture;
        //width de l'image / height de l'image /(width  de l'écran/height de l'écrna)
        float ratio = (float)Main.GetComponent<SoftMaskScript>().AlphaMask.width * (float)Screen.height / ((float)Main.GetComponent<SoftMaskScript>().AlphaMask.height * (float)Screen.width);
        //on colle nos paramètres d'ancrage sur ceux du bouton
        Vector2 Ma = but.transform.GetComponent<RectTransform>().anchorMax;
        Vector2 Mi = but.transform.GetComponent<RectTransform>().anchorMin;
        //on les recalcule par rapport au ratio de chaque image : il faut être !plus grand! que l'image du bouton
        if (((Ma.x - Mi.x) / (Ma.y - Mi.y)) > ratio)
        {//l'image est trop large
            float moyenne = (Ma.x + Mi.x) / 2;
            Ma = new Vector2(moyenne + 0.5f * ratio * (Ma.y - Mi.y), Ma.y);
            Mi = new Vector2(moyenne - 0.5f * ratio * (Ma.y - Mi.y), Mi.y);
        }
        else
        {//l'image est trop longue
            float moyenne = (Ma.y + Mi.y) / 2;
            Ma = new Vector2(Ma.x, moyenne + 0.5f * (Ma.x - Mi.x) / ratio);
            Mi = new Vector2(Mi.x, moyenne - 0.5f * (Ma.x - Mi.x) / ratio);
        }

        //on place le panel aux bons endroits
        this.GetComponent<RectTransform>().anchorMax = Ma;
        this.GetComponent<RectTransform>().anchorMin = Mi;

        // Half the button's original anchor size in pixels, before trimming. Example: anchor width
        // 0.2 on 1920 px gives deltaw 192.
        deltah = (Screen.height / 2f) * ((but.transform.GetComponent<RectTransform>().anchorMax.y)-(but.transform.GetComponent<RectTransform>().anchorMin.y));
        deltaw = (Screen.width / 2f) * ((but.transform.GetComponent<RectTransform>().anchorMax.x) - (but.transform.GetComponent<RectTransform>().anchorMin.x));

        this.transform.rotation = but.transform.rotation;
        // Zero sizeDelta makes the rect match the anchors exactly; the 1.06 scale then sets it
        // slightly beyond the button.
        this.GetComponent<RectTransform>().sizeDelta = new Vector2( 0, 0);
        this.transform.GetComponent<RectTransform>().localScale=new Vector3(1.06f, 1.06f, 1.06f);
        // Runs on the controller, so the coroutine's life is not bound to this panel.
        GameStateController.Instance.StartCoroutine(DisplayAndFollow(daddy,anneaux));
    }


    /// <param name="daddy"></param>
    /// <param name="anneaux">pas affichage du rang 1</param>
    /// <returns></returns>
    private IEnumerator DisplayAndFollow(Transform daddy, bool anneaux)
    {
        // The mask and lines stay hidden until one frame after the anchors change.
        yield return null;
        Main.enabled = true;
        child1.transform.parent.gameObject.SetActive(true);
        Follow(child1, daddy,0, anneaux);
        Follow(child2, daddy,1, anneaux); 
        Follow(child3, daddy,2, anneaux);
    }

    private void Follow(Transform me, Transform daddy,int i, bool ann)
    {


        //je place les points extrème des droites (menfin les deux extrême haut)
        Vector3 daddi = daddy.transform.position;
        Vector3 lepanel = this.transform.position;


        if (!ann)
        {
            if (i == 1)
            {
                lepanel = lepanel + new Vector3(0, Mathf.Min(0.75f * deltaw, 0.75f * deltah), 0);

            }
            else if (i == 2)
            {
                lepanel = lepanel + new Vector3(0, -Mathf.Min(0.75f * deltaw, 0.75f * deltah), 0);

            }
        }
        else
        {
            if (i == 1)
            {
                lepanel = lepanel + new Vector3(0, Mathf.Min(0.5f * deltaw, 0.5f * deltah), 0);

            }
            else if (i == 2)
            {
                lepanel = lepanel + new Vector3(0, -Mathf.Min(0.5f * deltaw, 0.5f * deltah), 0);

            }
        }


        // Atan only yields -90 to 90 degrees, so the side is corrected by the ±90 turn below.
        me.eulerAngles = new Vector3(0, 0, 180 / Mathf.PI * Mathf.Atan((daddi.y - lepanel.y) / (daddi.x - lepanel.x)));
        // Width 2 px; the length along local y is 90% of the distance.
        me.GetComponent<RectTransform>().sizeDelta = new Vector2(2, 0.9f * Vector3.Distance(daddi, lepanel));


        me.position = (daddi + lepanel) / 2;
        Vector3 shit = new Vector3(0, 0, 90);
        // The rect's long axis is local y, hence the quarter turn, flipped when the panel lies
        // right of the planet.
        if (daddi.x < lepanel.x)
        {
            shit = new Vector3(0, 0, -90);
        }
        me.eulerAngles = me.eulerAngles + shit;
    }
}
