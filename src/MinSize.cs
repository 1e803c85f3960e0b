/*
 * Makes labels share one font size: TextMeshPro autosizes each up to 100, a frame passes, then
 * both lists are fixed one point below the smallest active result.
 */
using TMPro;
using UnityEngine;

public class MinSize : MonoBehaviour
{
    public System.Collections.Generic.List<TextMeshProUGUI> tmp;
    public System.Collections.Generic.List<TextMeshProUGUI> tmpesclave;

    private void OnEnable()
    {
        StartCoroutine(Size());
    }

    public System.Collections.IEnumerator Size()
    {
        foreach (var l in tmp)
        {
            l.enableAutoSizing = true;
            l.fontSizeMax = 100f;
        }
        // Autosized sizes are only computed after a frame. For example sizes 42, 36 and 50 give
        // 35; with none active the result is 99.
        yield return null;
        float minfont = 100;
        foreach (var l in tmp)
        {
            if (l.IsActive())
            {
                if (l.fontSize < minfont)
                {
                    minfont = l.fontSize;
                }
            }
        }
        minfont--;
        foreach (var l in tmp)
        {
            l.fontSizeMax = minfont;
            l.fontSize = minfont;
        }
        foreach (var l in tmpesclave)
        {
            l.fontSizeMax = minfont;
            l.fontSize = minfont;
            l.enableAutoSizing = false;
        }
    }
}
