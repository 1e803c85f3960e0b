/*
 * Every frame, moves this object last among its siblings, so it draws above them.
 */
using UnityEngine;


public class Above : MonoBehaviour {
	
	private void Update () {

        transform.SetAsLastSibling();
	}
}
