/*
 * Keeps an int and a save name alive across scene loads.
 */
using UnityEngine;

public class PassParam : MonoBehaviour
{

    public int topass;
    public string namesave;

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

}
