/*
 * Keeps three difficulty toggles, a label and the saved "dif" preference in step. Start selects
 * the toggle matching the stored value, and every toggle change rewrites both the label and the
 * preference through CheckToggle.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ChangeDifName : MonoBehaviour {

    public Toggle tg1;
    public Toggle tg2;
    public Toggle tg3;
    public TextMeshProUGUI tm;

    // Use this for initialization
    void Start ()
    {
        // When nothing is stored the value defaults to 1, so the second toggle is selected; any
        // value other than 0 or 1 selects the third.
        if (PlayerPrefs.GetInt("dif", 1) == 0) tg1.isOn = true;
        else if (PlayerPrefs.GetInt("dif",1)==1) tg2.isOn = true;
        else tg3.isOn = true;
        CheckToggle();
        // Listeners fire on both check and uncheck, so CheckToggle reads all three states rather
        // than the passed value.
        tg1.onValueChanged.AddListener((bool p) =>
        {
            CheckToggle();
        });
        tg2.onValueChanged.AddListener((bool p) =>
        {          
            CheckToggle();
        });
        tg3.onValueChanged.AddListener((bool p) =>
        {
            CheckToggle();
        });
    }
	public void CheckToggle()
    {
        if (tg1.isOn)
        {
            tm.text = LocalizationManager.instance.GetLocalizedValue("Easy", tm);
            PlayerPrefs.SetInt("dif", 0);
        }
        else if (tg2.isOn)
        {
            tm.text = LocalizationManager.instance.GetLocalizedValue("Medium", tm);
            PlayerPrefs.SetInt("dif", 1);
        }
        else
        {
            tm.text = LocalizationManager.instance.GetLocalizedValue("Hard", tm);
            PlayerPrefs.SetInt("dif", 2);
        }
    }
}
