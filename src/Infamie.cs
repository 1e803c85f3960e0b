/*
 * Shows an integer and raises a bar with it: 0 gives height 0.10, 50 gives 0.55, and 100 or more
 * caps at 1.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class Infamie : MonoBehaviour
{
    [SerializeField] private RectTransform trans;
    [SerializeField] private TextMeshProUGUI txt;
    public void PutValue(int a)
    {
        txt.text = a.ToString();
        trans.anchorMax = new Vector2(1, 0.10f + 0.9f * Mathf.Min(1, (float) a / 100));
    }
}
