/*
 * Each frame, sweeps a shine effect's location, or its rotation when rotate is set, repeating
 * every 1/speed seconds.
 */
using UnityEngine;
using Coffee.UIExtensions;
public class AnimBtnCons : MonoBehaviour
{
    public ShinyEffectForUGUI sef;
    public float speed;
    public float offset;
    public bool rotate;
    // Update is called once per frame
    void Update()
    {
        // Location runs from offset to 1 - offset; for example, offset 0.1 at mid-cycle gives 0.5.
        if (!rotate) sef.location = offset + (1 - 2 * offset) * ((speed * Time.time) % 1);
        else sef.rotation = offset + (360 - 2 * offset) * ((speed * Time.time) % 1) - 180;
    }
}
