/*
 * Keeps the copy object active exactly while this component is enabled.
 */
using UnityEngine;

public class ActiveCopy : MonoBehaviour
{
	public GameObject copy;

	private void OnEnable()
	{
		copy.SetActive(value: true);
	}

	private void OnDisable()
	{
		copy.SetActive(value: false);
	}
}
