/*
 * Lets the player pick a language from a row of buttons: Start wires the buttons, ChecksButtons
 * tints the stored choice and copies its icon, then TranslateAll reloads the table and refreshes
 * every active LocalizedText. The buts and langs lists are parallel, matched by index.
 */
using UnityEngine;
using UnityEngine.UI;

public class LaguageManager : MonoBehaviour
{
    public System.Collections.Generic.List<string> langs;
    public System.Collections.Generic.List<Button>buts;
    public Button main;
    public GameObject parent;

    void Start()
    {
        int i = 0;
        foreach(Button but in buts)
        {
            // A per-iteration copy, so each listener keeps its own index instead of the shared
            // counter's final value.
            var ca= i;
            but.onClick.RemoveAllListeners();
            // Only indices 0 to 6 get a listener; later buttons stay inert.
            if (i <= 6)
            {
                but.onClick.AddListener(() => putButton(ca));
            }
            i++;
        }
        ChecksButtons();
    }

    void ChecksButtons()
    {
        int i = 0;
        foreach(Button but in buts)
        {
            // langs needs an entry for each button or this index throws.
            if(langs[i] == PlayerPrefs.GetString("Lang", "en"))
            {
                but.GetComponent<Image>().color = new Color(0, 0, 0, 0.2f);
                transform.GetChild(0).GetComponent<Image>().sprite = but.GetComponentsInChildren<Image>()[1].sprite;
            }
            else
            {
                but.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
            }
            i++;
        }
        StartCoroutine(TranslateAll());
    }

    System.Collections.IEnumerator TranslateAll()
    {
        StartCoroutine(LocalizationManager.instance.GoWhenReady());
        while (!LocalizationManager.instance.GetIsReady())
        {
            yield return null;
        }
        LocalizedText[] local = FindObjectsOfType<LocalizedText>();
        foreach (LocalizedText loc in local)
        {
            loc.ChangeKey(loc.key);
        }
    }

    private void putButton(int i)
    {
        PlayerPrefs.SetString("Lang", langs[i]);
        ChecksButtons();
        parent.SetActive(false);
        FindObjectOfType<ChangeDifName>().CheckToggle();
    }
}
