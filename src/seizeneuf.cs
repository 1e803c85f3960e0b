/*
 * Fits this UI element to the largest 16:9 box inside the screen, then fills its image in over one
 * second; Quit closes the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class seizeneuf : MonoBehaviour
{
    public Image img;

    // Start is called before the first frame update
    void Start()
    {
        img.alphaHitTestMinimumThreshold = 0.1f;
        // Example: on 1920 x 1200, width is min(1920, 2133) = 1920 and height is min(1200, 1080) =
        // 1080.
        this.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,Mathf.Min(Screen.width, 1.77777778f * Screen.height));
        this.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Min(Screen.height, 0.5625f * Screen.width));
        StartCoroutine(DisplayMenu());
    }

    private IEnumerator DisplayMenu()
    {
        float t = Time.time;
        while (Time.time - t < 1)
        {
            img.fillAmount = Time.time - t;
            yield return null;
        }
        // Set exactly, since the loop exits with fillAmount still just below 1.
        img.fillAmount = 1;
        yield return null;
    }

    public void Quit()
    {
        Application.Quit();
    }

}
