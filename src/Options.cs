/*
 * Binds the settings panel's sliders and toggles to PlayerPrefs. On enable it loads the stored
 * values into the controls and then subscribes the handlers. Each change writes its key and asks
 * AudioManager to reload the options.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public Toggle music;
    public Toggle effect;
    public Slider musicval;
    public Slider effectval;
    public Toggle tuto;

    void OnEnable()
    {
        // RemoveAllListeners drops only listeners added from script, not those wired in the
        // Inspector.
        musicval.onValueChanged.RemoveAllListeners();
        effectval.onValueChanged.RemoveAllListeners();
        music.onValueChanged.RemoveAllListeners();
        effect.onValueChanged.RemoveAllListeners();
        tuto.onValueChanged.RemoveAllListeners();
        // Defaults when a key is unset: both volumes are 1, music and sound are on because GetInt
        // returns 0, and the tutorial is on because its default is 1.
        musicval.value = PlayerPrefs.GetFloat("Volume", 1);
        effectval.value = PlayerPrefs.GetFloat("VolumeE", 1);
        // These keys store the inverse, so Nomusic 1 means the music toggle is off.
        music.isOn = !(PlayerPrefs.GetInt("Nomusic") == 1);
        effect.isOn = !(PlayerPrefs.GetInt("Nosound") == 1);
        tuto.isOn = (PlayerPrefs.GetInt("DoTuto", 1) == 1);
        // Listeners are added after the values are loaded, so loading does not write them back.
        // Each enable removes the ones the last enable added.
        musicval.onValueChanged.AddListener(ChangeVolume);
        effectval.onValueChanged.AddListener(ChangeVolumeE);
        music.onValueChanged.AddListener(ToggleMusic);
        effect.onValueChanged.AddListener(ToggleSound);
        tuto.onValueChanged.AddListener(ToggleTuto);
    }

    /// <summary>
    /// Reads music.isOn rather than the argument. When the toggle raises the event the two match,
    /// but a direct call stores the toggle's state, not the value passed in.
    /// </summary>
    public void ToggleMusic(bool a)
    {
        if (music.isOn)
        {
            PlayerPrefs.SetInt("Nomusic", 0);
        }
        else
        { PlayerPrefs.SetInt("Nomusic", 1); }
        AudioManager.instance.LoadOptions();
    }

    /// <summary>
    /// Unlike the other toggle handlers, this one uses its argument and stores 1 for on and 0 for
    /// off.
    /// </summary>
    public void ToggleTuto(bool a)
    {
        if (a)
        {
            PlayerPrefs.SetInt("DoTuto", 1);
        }
        else
        {
            PlayerPrefs.SetInt("DoTuto", 0);
        }
        AudioManager.instance.LoadOptions();
    }

    /// <summary>
    /// Like ToggleMusic, it stores the inverse of effect.isOn under Nosound.
    /// </summary>
    public void ToggleSound(bool a)
    {
        if (effect.isOn)
        {
            PlayerPrefs.SetInt("Nosound", 0);
        }
        else
        { PlayerPrefs.SetInt("Nosound", 1); }
        AudioManager.instance.LoadOptions();
    }

    /// <summary>
    /// Stores the slider's current value rather than the float passed in, and the next OnEnable
    /// reads it back.
    /// </summary>
    public void ChangeVolume(float i)
    {
        PlayerPrefs.SetFloat("Volume", musicval.value);
        AudioManager.instance.LoadOptions();
    }

    public void ChangeVolumeE(float i)
    {
        PlayerPrefs.SetFloat("VolumeE", effectval.value);
        AudioManager.instance.LoadOptions();
    }
}
