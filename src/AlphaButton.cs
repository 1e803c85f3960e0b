/*
 * Sets the Image's click-through alpha cutoff to five times AlphaThreshold, so the default 0.1
 * gives 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaButton : MonoBehaviour
{
	public float AlphaThreshold = 0.1f;

	private void Start()
	{
		GetComponent<Image>().alphaHitTestMinimumThreshold = 5f * AlphaThreshold;
	}
}
