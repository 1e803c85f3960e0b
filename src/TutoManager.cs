using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//important class concering tutorial boxes, getting the next step
public class TutoManager : MonoBehaviour
{
    public List<GameObject> TutoSteps;
    public GameObject menuclone;

    void Start()
    {
        Create();
    }
    public void Create()
    {
        // Steps are consumed in list order. Each is created once, then removed from the list.
        if (TutoSteps.Count>0)
        {
            GameObject g = Instantiate(TutoSteps[0], FindObjectOfType<Canvas>().transform);
            TutoSteps.RemoveAt(0);

            // For leader 4 the analyst is taken away and blocked for 5 days while the tutorial
            // runs.
            if (GameStateController.Instance.perso.ld.number==4 && GameStateController.Instance.perso.analyst!=0)//cheat because analyst only appear in region center so block at first
            {
                GameStateController.Instance.perso.analyst = 0;
                GameStateController.Instance.alldatas.dayblockanalyst = 5;
                GameStateController.Instance.PutPer();
            }
            // Each step carries its own copy of Menunoir.
            menuclone = Instantiate(GameObject.Find("Menunoir"), g.transform, true);
        }
        else
        {//end of tutorial when everything is done, block system of weirdness cocotte before last step
            // With no steps left, the analyst block is lifted, and leader 4 gets the analyst back
            // at 200.
            GameStateController.Instance.alldatas.dayblockanalyst = 0;
            Destroy(FindObjectOfType<Map>().planeteview);
            Destroy(gameObject);
            if (GameStateController.Instance.perso.ld.number==4)
            {
                GameStateController.Instance.perso.analyst = 200;
                GameStateController.Instance.alldatas.dayblockanalyst = 0;
                GameStateController.Instance.PutPer();
            }
        }
    }
}
