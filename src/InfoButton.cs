/*
 * Handles a click that opens either an info panel or, when the advisor selected by `forbiddenint`
 * is blocked, a warning panel. Four indices are checked, each against its own counter on
 * `GameStateController`: 3 diplomate, 0 analyste, 1 geopo, 2 stratege. Each has its own
 * `Timeingame` threshold (85, 95, 90, 80). At or past the threshold the warning uses the
 * `pasouvert` text with `{typeadvisor}` replaced by that advisor's title; below it, the `blocage`
 * text. Any other index, including the default -1, or a counter at zero opens `infoPanel`.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoButton : MonoBehaviour
{
    [SerializeField] private GameObject infoPanel;
    [SerializeField] private GameObject WarningPanel;
    public int forbiddenint = -1;

    /// <summary>
    /// Panels are parented to the first `Canvas` that `FindObjectOfType` returns. The
    /// `WarningPanel` prefab must carry a `CardPanel`, whose `titre` and `main` text fields are
    /// filled here.
    /// </summary>
    public void OnClick()
    {
        if (forbiddenint == 3 && GameStateController.Instance.dayblockdiplomate > 0)
        {
            GameObject a = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            CardPanel b = a.GetComponent<CardPanel>();
            b.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", b.titre);
            // Example: with `Timeingame` 86 and the diplomate blocked, the text names the
            // diplomate title; at 84 it shows the generic `blocage` text.
            if (GameStateController.Instance.Timeingame >= 85)
            {
                string w = LocalizationManager.instance.GetLocalizedValue("pasouvert", b.main);
                w = w.Replace("{typeadvisor}", LocalizationManager.instance.GetLocalizedValue("diplomate_titre", b.main));
                b.main.text = w;
            }
            else
            {
                b.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", b.main);
            }
        }
        else if (forbiddenint == 0 && GameStateController.Instance.dayblockanalyst > 0)
        {
            GameObject a = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            CardPanel b = a.GetComponent<CardPanel>();
            b.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", b.titre);
            if (GameStateController.Instance.Timeingame >= 95)
            {
                string w = LocalizationManager.instance.GetLocalizedValue("pasouvert", b.main);
                w = w.Replace("{typeadvisor}", LocalizationManager.instance.GetLocalizedValue("analyste_titre", b.main));
                b.main.text = w;
            }
            else
            {
                b.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", b.main);
            }
            
        }
        else if (forbiddenint == 1 && GameStateController.Instance.dayblockgeopol > 0)
        {
            GameObject a = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            CardPanel b = a.GetComponent<CardPanel>();
            b.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", b.titre);
            if (GameStateController.Instance.Timeingame >= 90)
            {
                string w = LocalizationManager.instance.GetLocalizedValue("pasouvert", b.main);
                w = w.Replace("{typeadvisor}", LocalizationManager.instance.GetLocalizedValue("geopo_titre", b.main));
                b.main.text = w;
            }
            else
            {
                b.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", b.main);
            }
        }
        else if (forbiddenint == 2 && GameStateController.Instance.dayblockbp > 0)
        {
            GameObject a = Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
            CardPanel b = a.GetComponent<CardPanel>();
            b.titre.text = LocalizationManager.instance.GetLocalizedValue("inaccessible", b.titre);
            if (GameStateController.Instance.Timeingame >= 80)
            {
                string w = LocalizationManager.instance.GetLocalizedValue("pasouvert", b.main);
                w = w.Replace("{typeadvisor}", LocalizationManager.instance.GetLocalizedValue("stratege_titre", b.main));
                b.main.text = w;
            }
            else
            {
                b.main.text = LocalizationManager.instance.GetLocalizedValue("blocage", b.main);
            }
        }
        else
        {
            Instantiate(infoPanel, FindObjectOfType<Canvas>().transform);
        }
        
    }
}
