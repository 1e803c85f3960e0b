/*
 * Hover preview for a Conference answer: i of 0 previews yes, 1 previews no, and other values
 * preview nothing. Leaving always clears the effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OnHoverConf : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public int i;

	public void OnPointerEnter(PointerEventData ped)
	{
		if (i == 0)
		{
			Object.FindObjectOfType<Conference>().ShowAnswerEffect(effec: true, yes: true, forceyes: false);
		}
		else if (i == 1)
		{
			Object.FindObjectOfType<Conference>().ShowAnswerEffect(effec: true, yes: false, forceyes: false);
		}
	}

	public void OnPointerExit(PointerEventData ped)
	{
		// FindObjectOfType searches the scene on every pointer event.
		Object.FindObjectOfType<Conference>().ShowAnswerEffect(effec: false, yes: false, forceyes: false);
	}
}
