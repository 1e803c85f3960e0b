/*
 * Shows the continue button only when xmlsave.xml exists in persistentDataPath, sliding it in from
 * the left over half a second. A click sets the PassParam save name, puts a clickblock instance on
 * the canvas and loads the Main scene one frame later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

//display button --> load resume game
public class ContinueGame : MonoBehaviour
{
    public GameObject clickblock;

    public void Start()
    {
        if (!System.IO.File.Exists(Application.persistentDataPath + "/xmlsave.xml"))
        {//if no save, hide this game element
            gameObject.SetActive(false);
        }
        else
        {//..or display it with a horizontal translation
            StartCoroutine(Appear());
        }
    }
    public IEnumerator Appear()
    {
        float orgx = transform.localPosition.x;
        transform.localPosition = new Vector2(-Screen.width, transform.localPosition.y);
        float t = Time.time;
        float tt = 0.5f;
        while (Time.time - t < tt)
        {
            // Linear slide: at 0.25 s elapsed the fraction is 0.5, so x = orgx - 0.5*Screen.width;
            // it runs from orgx - Screen.width at 0 s to orgx at 0.5 s.
            transform.localPosition = new Vector2(orgx - Screen.width*(1-(Time.time - t) / tt), transform.localPosition.y);
            yield return null;
        }
        // The loop exits on a frame where elapsed time has passed 0.5 s, so the last position set
        // inside it falls short; this snaps the button exactly to orgx.
        transform.localPosition = new Vector2(orgx, transform.localPosition.y);
    }
    public void OnClick()//initialise name, clickblock and launch coco
    {
        FindObjectOfType<PassParam>().namesave = "a";

        Instantiate(clickblock, FindObjectOfType<Canvas>().transform);

        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        // Yielding one frame puts the clickblock instance in place before LoadScene starts the
        // scene change.
        yield return null;
        SceneManager.LoadScene("Main");
    }
}
