using UnityEngine;
using UnityEngine.UI;

public class Endturn : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        // Registered in Awake, before a tutorial copy's click is rewired to this button, so each click
        // calls TimePasses a single time on the shared instance.
        GetComponent<Button>().onClick.AddListener(()=>GameStateController.Instance.TimePasses());
    }
	
}
