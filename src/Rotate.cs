/*
 * Spins this object around its local z axis at 30 degrees per second, in the negative direction,
 * independent of frame rate.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	private void Update()
	{
		base.transform.localEulerAngles += new Vector3(0f, 0f, -30f * Time.deltaTime);
	}
}
