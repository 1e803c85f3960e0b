using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card shown over the game (warnings, event cards). The Button on its root closes it; callers add
/// their own actions to that same button.
/// </summary>
public class CardPanel : MonoBehaviour
{
    public TextMeshProUGUI titre;
    public TextMeshProUGUI main;
    public TextMeshProUGUI opt;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() => Destroy(gameObject));
    }
}
