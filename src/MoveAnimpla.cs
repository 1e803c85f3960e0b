/*
 * Each frame, stretches the RectTransform past both side edges and moves a band a tenth of the
 * parent's height from bottom to top, repeating every two seconds.
 */
using UnityEngine;

public class MoveAnimpla : MonoBehaviour
{
    private void Update()
    {
        GetComponent<RectTransform>().anchorMin = new Vector2(-1 / 2f, Time.time / 2 % 1);
        // Min caps the top anchor at 1, so the band shrinks near the top: at 1.9 s the bottom is
        // 0.95 and the top is 1.
        GetComponent<RectTransform>().anchorMax = new Vector2(2 - 1 / 2f, Mathf.Min(Time.time / 2 % 1 + 0.1f, 1));
        GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
    }
}
