/*
 * Shows the gb panel while the pointer is over this element. When key is set, it fills the panel's
 * first text with the localized string for key.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class OnHover : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public GameObject gb;

	public string key;

	public void OnPointerEnter(PointerEventData ped)
	{
		// Activating first matters: GetComponentInChildren skips inactive objects by default, so
		// otherwise the text would not be found.
		gb.SetActive(value: true);
		if (key != string.Empty)
		{
			gb.GetComponentInChildren<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue(key, gb.GetComponentInChildren<TextMeshProUGUI>());
		}
	}

	public void OnPointerExit(PointerEventData ped)
	{
		gb.SetActive(value: false);
	}
}
