using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartNewGame : MonoBehaviour
{
    /// <summary>
    /// prefab du choix du personnage
    /// </summary>
    [SerializeField]
    private GameObject ChooseCharac;
    /// <summary>
    /// où sont rangés les trucs qui suicident au début de PlanetView lors du nouveau jeu
    /// </summary>
    [SerializeField]
    private List<GameObject> ToDestroy;



    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Appear());
    }

    /// <summary>
    /// flash d'apparution du bouton ame de clown
    /// </summary>
    /// <returns></returns>
    public IEnumerator Appear()
    {
        float orgx = this.transform.localPosition.x;
        // The button starts one screen width to the left and slides in over 0.5 s.
        this.transform.localPosition = new Vector2(-Screen.width, this.transform.localPosition.y);
        float t = Time.time;
        float tt = 0.5f;
        while (Time.time - t < tt)
        {
            // Example: at 0.25 s it sits half a screen width left of orgx.
            this.transform.localPosition = new Vector2(orgx -Screen.width*(1-(Time.time-t)/tt),this.transform.localPosition.y);
            yield return null;
        }
        // Snaps to orgx because the last frame can stop short of the end.
        this.transform.localPosition = new Vector2(orgx, this.transform.localPosition.y);
    }

    public void OnClick()
    {
        Instantiate(ChooseCharac, FindObjectOfType<Canvas>().transform);
        // The parent holds this button too; Destroy is deferred, so the loop below still runs.
        Destroy(this.transform.parent.gameObject);
        foreach (var item in ToDestroy)
        {
            Destroy(item);
        }
        // Only the first RawImage found is disabled.
        FindObjectOfType<RawImage>().enabled = false;

    }

}
