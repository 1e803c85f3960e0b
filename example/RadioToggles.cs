using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a ToggleGroup (without "allow switch off") does in the scene: at most one toggle on, and the
/// one on cannot be switched off by clicking it. The engine stand-in has no ToggleGroup, so the host
/// wires this on the object that holds the toggles.
/// </summary>
public class RadioToggles : MonoBehaviour
{
    public List<Toggle> toggles;

    void Awake()
    {
        foreach (var t in toggles)
        {
            var me = t;
            me.onValueChanged.AddListener(on =>
            {
                if (on)
                {
                    foreach (var o in toggles)
                        if (o != me)
                            o.isOn = false;
                }
                else if (!toggles.Exists(o => o.isOn))
                    me.isOn = true;
            });
        }
    }
}
