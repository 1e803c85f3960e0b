/*
 * Runs a leader-selection screen where each button opens a detail panel for its leader, and
 * choosing that leader records its index and loads the Main scene. Start wires each button to
 * onClick with its own index and fills the button's portrait from the matching Leader. onClick
 * picks one of three actions: open the panel, close it, or close it and then open another leader.
 * Open and Close animate the panel width over 0.6 s and share the ready flag, so only one of them
 * animates at a time. current holds the open leader's index, or 10 when none is open.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ChooseCharac : MonoBehaviour
{
	public List < Button > boutons; 
    public List<TextMeshProUGUI> noms;
    public List<Image> imgleads;
    public Image logo;

    public Transform main;

    public RectTransform mainright;
    public RectTransform mainleft;

    public TextMeshProUGUI nametxt;
    public TextMeshProUGUI race;
    public TextMeshProUGUI desc;

    public Button Choose;
    public Button Custom;

	/// <summary>
	/// 10 means no leader is open. Close resets current to 10 and onClick tests against it, so 10
	/// must stay outside the range of button indexes.
	/// </summary>
	int current=10;
    /// <summary>
    /// False while Open or Close is animating. onClick ignores clicks during that time, and each
    /// coroutine waits for it to be true before it starts.
    /// </summary>
    bool ready=true;

    public List<Leader> leaders;

    public Button Backbutton;

    [SerializeField]
    GameObject graypanel;
    public GameObject clickblock;

    public Image sitimage;

    public TextMeshProUGUI tmp;

    public GameObject mainmenu;

    /// <summary>
    /// Holds the gray overlays that Open adds to the buttons; Close destroys them.
    /// </summary>
    List<GameObject> ToDestroy=new List<GameObject>();

    void  Start()
    {int i=0;
    	foreach (Button btn in boutons) {
  			// A copy of the loop index, so each listener keeps its own value instead of the count
  			// the loop ends with.
  			int j=i;
  			btn.onClick.AddListener(delegate {onClick(j);});
  			i++;
            imgleads[j].transform.parent.GetComponent<Image>().sprite=leaders[j].back;
            imgleads[j].sprite=leaders[j].sprite;

            // The anchors come from the four Menuborders values, and the zero sizeDelta set below
            // makes the portrait fill exactly that part of its frame.
            imgleads[j].rectTransform.anchorMin=new Vector2(leaders[j].Menuborders[0],leaders[j].Menuborders[1]);
              imgleads[j].rectTransform.anchorMax=new Vector2(leaders[j].Menuborders[2],leaders[j].Menuborders[3]);
              imgleads[j].rectTransform.sizeDelta=new Vector2(0,0);

            noms[j].text=LocalizationManager.instance.GetLocalizedValue(leaders[j].name,noms[j]);

            // Six buttons per screen width, minus a 1% gap. At 1920 px this gives 320 - 19.2 =
            // 300.8.
            btn.GetComponent<LayoutElement>().minWidth=Screen.width/6f-(Screen.width/100f);
            btn.GetComponent<LayoutElement>().preferredWidth=Screen.width/6f-(Screen.width/100f);

  		}
    }

    /// <summary>
    /// Replaces this screen with a new main menu under the first Canvas found, then enables the
    /// first RawImage found.
    /// </summary>
    public void Destoy()
    {
        Destroy(this.gameObject);

        Instantiate(mainmenu,FindObjectOfType<Canvas>().transform);
        FindObjectOfType<RawImage>().enabled=true;
    }
  
  void onClick(int f){
    if(ready){
  	
    // Another leader is open, so it is closed first. CloseAndClick then calls onClick again after
    // current is back at 10, and that call takes the opening branch.
    if(current!=10 && f!=current){
  		StartCoroutine(CloseAndClick(f));
  	}
  	else if(f!=current){
        foreach (Button btn in boutons) {
            btn.gameObject.SetActive(true);}
        current=f;

    StartCoroutine(Open());

    mainleft.GetComponent<RectTransform>().anchorMin=new Vector2(0,0);
    mainleft.GetComponent<RectTransform>().anchorMax=new Vector2(0,1);
    // 1.6315789 equals 0.62/0.38, the width factor Open grows to, so this part matches the fully
    // open panel.
    mainleft.sizeDelta=1.6315789f*new Vector2(boutons[0].transform.GetComponent<RectTransform>().rect.width,0);

    mainright.sizeDelta=new Vector2(boutons[0].transform.GetComponent<RectTransform>().rect.width,0);
    mainright.GetComponent<RectTransform>().anchorMin=new Vector2(0,0);
    mainright.GetComponent<RectTransform>().anchorMax=new Vector2(0,1);

        // Moving the panel to sibling index f and hiding boutons[f] below puts the panel where the
        // clicked button stood.
        main.transform.SetSiblingIndex(f);

        main.gameObject.SetActive(true);

        Custom.onClick.RemoveAllListeners();
        // The delegate reads current at click time, when it equals the open index, so clicking the
        // portrait takes the Close branch.
        Custom.onClick.AddListener(delegate{onClick(current);});

        boutons[f].gameObject.SetActive(false);

        // For buttons from index 3 on, the parent's right edge stays fixed and the panel grows
        // leftward; for lower indexes it grows rightward.
        if(f>=3){main.transform.parent.GetComponent<RectTransform>().pivot=new Vector2(1,0.5f);}
        else{main.transform.parent.GetComponent<RectTransform>().pivot=new Vector2(0,0.5f);}

        logo.sprite=leaders[f].logopassif;
        
        sitimage.sprite=GetComponent<MiniSituationManager>().AllEvents[leaders[f].startsit].sp;

        tmp.text=LocalizationManager.instance.GetLocalizedValue(GetComponent<MiniSituationManager>().AllEvents[leaders[f].startsit].explkey,tmp);

    			Custom.GetComponent<Image>().sprite=leaders[f].sprite;

                Custom.transform.parent.GetComponent<Image>().sprite=leaders[f].back;

                Custom.transform.GetComponent<RectTransform>().anchorMin=new Vector2(leaders[f].Menuborders[0],leaders[f].Menuborders[1]);
              Custom.transform.GetComponent<RectTransform>().anchorMax=new Vector2(leaders[f].Menuborders[2],leaders[f].Menuborders[3]);
              Custom.transform.GetComponent<RectTransform>().sizeDelta=new Vector2(0,0);

    			nametxt.text=LocalizationManager.instance.GetLocalizedValue(leaders[f].name,nametxt);
    			race.text=" "+LocalizationManager.instance.GetLocalizedValue(leaders[f].race.name,race);
    			desc.text=LocalizationManager.instance.GetLocalizedValue(leaders[f].desckey,desc);

    			// Removes the handlers left from an earlier leader. Each delegate below keeps the
    			// f it was built with.
    			Choose.onClick.RemoveAllListeners();

                Choose.onClick.AddListener(delegate{Instantiate(clickblock,FindObjectOfType<Canvas>().transform);});

                Choose.onClick.AddListener(delegate{FindObjectOfType<PassParam>().topass=f;});

                 Choose.onClick.AddListener(delegate{FindObjectOfType<PassParam>().namesave=string.Empty;});
                
                Choose.onClick.AddListener(delegate{StartCoroutine(LoadScene());});
    		}
  	else{
        // Clicking the leader that is already open closes it.
        StartCoroutine(Close());
  	}
  }
  }
  IEnumerator Close()
  {
    Debug.Log("la");
    while(!ready){yield return null;}
    ready=false;
    float startime=Time.time;
    // Each frame the width factor is 1.6315789 - (elapsed/0.6)*0.62/0.38, which falls from
    // 1.6315789 to 0; at 0.3 s it is about 0.816. The parent's width is this factor times one
    // button width, and the layout element adds one more button width on top.
    while(Time.time-startime<0.6f){
        main.transform.parent.GetComponent<RectTransform>().sizeDelta=new Vector2((1.6315789f-((Time.time-startime)/0.6f)*0.62f/0.38f)*boutons[0].transform.GetComponent<RectTransform>().rect.width,0);

        main.GetComponent<LayoutElement>().minWidth=boutons[0].transform.GetComponent<RectTransform>().rect.width+(1.6315789f-((Time.time-startime)/0.6f)*0.62f/0.38f)*boutons[0].transform.GetComponent<RectTransform>().rect.width;
        main.GetComponent<LayoutElement>().preferredWidth=boutons[0].transform.GetComponent<RectTransform>().rect.width+(1.6315789f-((Time.time-startime)/0.6f)*0.62f/0.38f)*boutons[0].transform.GetComponent<RectTransform>().rect.width;
        yield return null;
    }
    foreach (Button btn in boutons) {
            btn.gameObject.SetActive(true);}
        main.gameObject.SetActive(false);
        foreach (var item in ToDestroy) {
        	Destroy(item);
        }
        // Returns to the no-leader value so the next click opens a panel.
        current=10;
      ready=true;
  }

  IEnumerator CloseAndClick(int f)
  {
    // Waits until the close finishes, so that onClick sees ready as true and current as 10.
    yield return StartCoroutine(Close());
    onClick(f);
  }

  public void DoClose()
  {
    Debug.Log("la");
    AudioManager.instance.PlaySingle(5);
    StartCoroutine(Close());
  }

    IEnumerator LoadScene()
    {
        // When the language setting is anything other than "ma", the chinois font reference is
        // cleared before the scene change.
        if (PlayerPrefs.GetString("Lang") != "ma")
        {
            LocalizationManager.instance.chinois = null;
        }
        yield return null;
        SceneManager.LoadScene("Main");
    }

  IEnumerator Open()
  {
    while(!ready){yield return null;}
    AudioManager.instance.PlaySingle(3);
    float startime=Time.time;
    ready=false;
    // The reverse of Close: the factor (elapsed/0.6)*0.62/0.38 rises from 0 to 1.6315789.
    while(Time.time-startime<0.6f){
        main.transform.parent.GetComponent<RectTransform>().sizeDelta=new Vector2(((Time.time-startime)/0.6f)*0.62f/0.38f*boutons[0].transform.GetComponent<RectTransform>().rect.width,0);

        main.GetComponent<LayoutElement>().minWidth=boutons[0].transform.GetComponent<RectTransform>().rect.width+((Time.time-startime)/0.6f)*0.62f/0.38f*boutons[0].transform.GetComponent<RectTransform>().rect.width;
        main.GetComponent<LayoutElement>().preferredWidth=boutons[0].transform.GetComponent<RectTransform>().rect.width+((Time.time-startime)/0.6f)*0.62f/0.38f*boutons[0].transform.GetComponent<RectTransform>().rect.width;
        yield return null;
    }
    ready=true;

    // Uses indexes 0 to 5, so boutons must hold at least six buttons.
    for (int i = 0; i < 6; i++)
    {
        ToDestroy.Add(Instantiate(graypanel, boutons[i].transform));
    }
  }
}
