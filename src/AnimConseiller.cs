/*
 * On enable, hides the first child and the background. Over 0.6 seconds it then slides this panel
 * in from half a screen width to the right while growing the child to full size, and ends with a
 * half-transparent black background.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class AnimConseiller : MonoBehaviour
{
    public void OnEnable()
    {
        transform.GetChild(0).localScale = new Vector3(0f, 0f, 0f);
        transform.GetComponent<Image>().color = Color.clear;
        StartCoroutine(appear());
    }
    IEnumerator appear()
    {
        // The clock starts 0.05 s early, so the first frame already shows some progress.
        float t = Time.time-0.05f;
        transform.localPosition = new Vector2(Screen.width/2f, 0);
        float tt = 0.6f;
        while (Time.time-t<tt)
        {
            transform.GetChild(0).localScale = new Vector3((Time.time - t) / tt, (Time.time - t) / tt,1f);
            transform.localPosition = new Vector2((Screen.width/2f)*(1-((Time.time-t)/tt)), 0);
            yield return true;

        }
        transform.localPosition = new Vector2(0, 0);
        transform.GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
        transform.GetChild(0).localScale = Vector3.one;

    }
}
