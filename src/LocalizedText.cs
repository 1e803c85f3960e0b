/*
 * Shows its key's translation in the TextMeshPro label on the same object, refreshing whenever
 * enabled or given a new key.
 */
using TMPro;
using UnityEngine;

public class LocalizedText : MonoBehaviour
{
    public string key;

    void OnEnable()
    {
        ChangeKey(key);
    }

    public void ChangeKey(string nkey)
    {
        key = nkey;
        TextMeshProUGUI tm = GetComponent<TextMeshProUGUI>();
        tm.text = LocalizationManager.instance.GetLocalizedValue(key,tm);
        // A stored "ma" forces the Chinese font whatever the text.
        if (PlayerPrefs.GetString("Lang") == "ma")
        {
            tm.font = LocalizationManager.instance.chinois;
        }
        else
        {
            if (tm.font == LocalizationManager.instance.chinois)
                tm.font = LocalizationManager.instance.normal;
        }
    }
}
