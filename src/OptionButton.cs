/*
 * On start, slides the object in from the left over half a second; a click creates the info panel
 * prefab under the first Canvas found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionButton : MonoBehaviour
{
    [SerializeField]
    GameObject infoPanel;
    public bool cancelsteam;

    public void Start()
    {
        StartCoroutine(Appear());
    }

    public IEnumerator Appear()
    {
        var orgx = this.transform.localPosition.x;
        // Starts one screen width to the left of its laid-out x; at 0.25 s it is still half a
        // width away.
        transform.localPosition = new Vector2(-Screen.width, this.transform.localPosition.y);
        var t = Time.time;
        var tt = 0.5f;
        while (Time.time - t < tt)
        {
            this.transform.localPosition = new Vector2(orgx - Screen.width * (1f - (Time.time - t) / tt), this.transform.localPosition.y);
            yield return null;
        }
        // Snaps to the exact original x, because the last loop frame can stop short of it.
        transform.localPosition = new Vector2(orgx, this.transform.localPosition.y);
    }

    public void OnClick()
    {
        Instantiate(infoPanel, FindObjectOfType<Canvas>().transform);
    }
}
