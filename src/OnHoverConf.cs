using UnityEngine;
using UnityEngine.EventSystems;

public class OnHoverConf : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	/// <summary>
	/// 0 previews one answer, 1 the other; any other value shows nothing on enter but still clears
	/// on exit.
	/// </summary>
	public int i;

	public void OnPointerEnter(PointerEventData ped)
	{
		if (i == 0)
		{
			// FindObjectOfType searches the scene on every hover.
			Object.FindObjectOfType<Conference>().ShowAnswerEffect(p: true, sense: true, manual: false);
		}
		else if (i == 1)
		{
			Object.FindObjectOfType<Conference>().ShowAnswerEffect(p: true, sense: false, manual: false);
		}
	}

	public void OnPointerExit(PointerEventData ped)
	{
		Object.FindObjectOfType<Conference>().ShowAnswerEffect(p: false, sense: false, manual: false);
	}
}
