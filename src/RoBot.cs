/*
 * Each time it is enabled, this image plays sound effect 15 and slides in over 0.8 s from half a
 * screen width to the left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoBot : MonoBehaviour
{
	private void OnEnable()
	{
		StartCoroutine(Move());
	}

	private IEnumerator Move()
	{
		AudioManager.instance.PlaySingle(15);
		// It stays hidden for one frame so it is not drawn at its resting place before the offset
		// is applied.
		GetComponent<Image>().enabled = false;
		yield return true;
		Vector2 oldpos = base.transform.localPosition;
		Debug.Log(oldpos);
		base.transform.localPosition = oldpos + new Vector2((0f - (float)Screen.width) / 2f, 0f);
		float t = Time.time;
		float tt = 0.8f;
		GetComponent<Image>().enabled = true;
		while (Time.time - t < tt)
		{
			// The offset shrinks linearly: with a 1920-pixel screen it is -960 at the start and
			// -480 at 0.4 s. Assigning a Vector2 sets local z to 0.
			base.transform.localPosition = oldpos + new Vector2((0f - (float)Screen.width) / 2f * (tt - Time.time + t) / tt, 0f);
			yield return true;
		}
		base.transform.localPosition = oldpos;
	}
}
