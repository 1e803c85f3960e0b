using UnityEngine;

public class LightScript : MonoBehaviour
{
    public Light mylight;
    // Update is called once per frame
    void Update()
    {
        // Range swings between 15 and 25 with a period of 4π seconds (about 12.6 s).
        mylight.range = 20 + 5 * Mathf.Sin(Time.time / 2);
    }
}
