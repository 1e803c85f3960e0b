/*
 * Opens `infoPanel` on click unless `EventCardManager`'s `DisableAction` list contains
 * `forbiddenint`, in which case `WarningPanel` opens instead; both go under the first `Canvas`
 * found.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoButton2 : MonoBehaviour
{
    [SerializeField] private GameObject infoPanel;
    [SerializeField] private GameObject WarningPanel;
    public int forbiddenint = -1;


    public void OnClick()
    {
        if (!EventCardManager.instance.DisableAction().Contains(forbiddenint))
        {
            Instantiate(infoPanel, FindObjectOfType<Canvas>().transform);
        }
        else
        {
            Instantiate(WarningPanel, FindObjectOfType<Canvas>().transform);
        }
    }
}
