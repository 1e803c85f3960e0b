using Facebook.Unity.Example;
using TMPro;
using UnityEngine;

/// <summary>
/// What the Facebook SDK's MenuBase draws with immediate-mode GUI besides its buttons: the menu's
/// status and last response. The host shows them in a text.
/// </summary>
public class MenuGui : MonoBehaviour
{
    public MenuBase menu;
    public TextMeshProUGUI text;

    void Update()
    {
        text.text = (menu.Status + "\n" + menu.LastResponse).Trim();
    }
}
