using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinking tutorial highlighter. A "bigger" one also stays centred on papa, the copy it marks,
/// and swells a little beyond it.
/// </summary>
public class Clignote2 : MonoBehaviour
{
    public bool bigger;
    public Transform papa;

    void Update()
    {
        // Alpha swings between 0.2 and 1 with a period of about 1.6 seconds.
        float f = Mathf.Sin(4 * Time.time);
        Color c = GetComponent<Image>().color;
        GetComponent<Image>().color = new Color(c.r, c.g, c.b, 0.6f + 0.4f * f);
        if (bigger)
        {
            transform.position = papa.position;
            transform.localScale = new Vector3(1.15f + 0.1f * f, 1.15f + 0.1f * f, 1);
        }
    }
}
