/*
 * Keeps one persistent instance that loads a language's JSON table from Resources into a
 * dictionary and serves strings by key. GoWhenReady picks the language and calls
 * LoadLocalizedText, which sets the ready flag; GetLocalizedValue looks keys up and switches a
 * label between the normal and Chinese fonts.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;
    private Dictionary<string, string> localizedText;
    private bool isReady = false;

    public TMP_FontAsset normal;
    public TMP_FontAsset chinois;

    private string missingTextString = "Localized text not found";

    void Awake()
    {
        // Any later copy destroys its own GameObject, so instance stays the first one.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        StartCoroutine(GoWhenReady());
    }

    public System.Collections.IEnumerator GoWhenReady()
    {
        // This default only comes back when no language is stored, so system detection runs once;
        // unlisted system languages map to "en".
        if(PlayerPrefs.GetString("Lang", "aaa") == "aaa")
        {
            string pref = "en";
            switch (Application.systemLanguage)
            {
                case SystemLanguage.French:
                    pref = "fr";
                    break;
                case SystemLanguage.English:
                    pref = "en";
                    break;
                case SystemLanguage.ChineseSimplified:
                    pref = "ma";
                    break;
                case SystemLanguage.Portuguese:
                    pref = "pt";
                    break;
                case SystemLanguage.Spanish:
                    pref = "es";
                    break;
                case SystemLanguage.Italian:
                    pref = "it";
                    break;
                case SystemLanguage.German:
                    pref = "gr";
                    break;
                case SystemLanguage.Unknown:
                    pref = "en";
                    break;
            }
            PlayerPrefs.SetString("Lang", pref);
        }
        // For example a stored "fr" loads the resource localizedText_fr.
        LoadLocalizedText("localizedText_" + PlayerPrefs.GetString("Lang", "en"));
        yield return null;
    }

    public void LoadLocalizedText(string fileName)
    {
        TextAsset json = Resources.Load<TextAsset>(fileName);
        // The resource must exist, or json is null and reading its text throws.
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(json.text);

        localizedText = new Dictionary<string, string>();
        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Add throws on a key repeated in the file.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }
        isReady = true;
    }

    public string GetLocalizedValue(string key, TextMeshProUGUI tmp = null)
    {
        string result = missingTextString + ' ' + key;
        if (key == string.Empty)
            return string.Empty;
        // A label enabled before Start has loaded the table loads it here.
        if (localizedText == null)
            StartCoroutine(GoWhenReady());
        // StartCoroutine runs GoWhenReady up to its first yield at once, so the table has loaded
        // by this lookup.
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }
        // With no label given no font changes; a missing key returns the not-found message
        // followed by the key.
        if(tmp!=null)
        if (IsChinese(result))
        {
            if (tmp.font != chinois)
                tmp.font = chinois;
        }
        else
        {
            if (tmp.font == chinois)
                tmp.font = normal;
        }
        return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }

    public bool IsChinese(string text)
    {
        // One character from U+4E00 upward is enough to count the text as Chinese.
        return text.Any(c => c >= '\u4e00' && c <= 0x2FA1D);
    }
}
