using UnityEngine;
using UnityEngine.UI;

public class Endturn : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Registered once, so each click calls TimePasses a single time on the shared instance.
        GetComponent<Button>().onClick.AddListener(()=>GameStateController.Instance.TimePasses());
    }
	
}
