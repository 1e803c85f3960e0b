/*
 * Runs the app's opening sequence and then brings up the main menu. Start picks one of three
 * paths: a logo fade followed by the video, the video alone when the app has run for under ten
 * seconds, or the menu straight away. Every path ends in DisplayStuff, which hides the subtitle
 * texts, clones the menu and shows the bar.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using ChartAndGraph;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Color = UnityEngine.Color;
using Debug = UnityEngine.Debug;

public class StartPanel : MonoBehaviour
{
    public Image logo1;
    public Image logo2;

    public GameObject Menu;
    public GameObject Bar;

    public VideoPlayer vp;
    public Button but;
    public bool show = true;


    void Start()
    {
        // This is a global input setting, so single-touch input stays in effect beyond this panel.
        Input.multiTouchEnabled = false;

        if (show)
            StartCoroutine(Anim());
        else if (Time.realtimeSinceStartup < 10)
            StartCoroutine(Go());
        else
            DisplayStuff();
    }

    private IEnumerator Go()
    {
        ShowVideo();
        yield return new WaitForSeconds(0.5f);

        // Polls once per frame until the player stops, whether the clip ends on its own or the
        // skip button jumps to its end.
        while (vp.isPlaying)
            yield return null;

        Destroy(vp);
        DisplayStuff();
        
        AudioManager.instance.changeClip(0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Replay()
    {
        Debug.Log("la");
        yield return null;
        vp.time = vp.clip.length - 5;
        vp.Play();
        yield return null;
    }


    IEnumerator Anim()
    {
        float time = Time.time;
        while (Time.time - time < 3)
        {
            // Alpha rises linearly from 0 to 1 over three seconds; at 1.5 seconds it is 0.5.
            logo1.color = new Color(1, 1, 1, (Time.time - time) / 3);
            logo2.color = new Color(1, 1, 1, (Time.time - time) / 3);

            // Scale grows by elapsed time divided by 20, reaching 1.15 at three seconds.
            logo1.transform.localScale = new Vector3(1 + (Time.time - time) / 20, 1 + (Time.time - time) / 20,
                1 + (Time.time - time) / 20);
            logo2.transform.localScale = new Vector3(1 + (Time.time - time) / 20, 1 + (Time.time - time) / 20,
                1 + (Time.time - time) / 20);
            yield return null;
        }

        yield return new WaitForSeconds(1);
        time = Time.time;
        while (Time.time - time < 5)
        {
            // Alpha is 1 minus elapsed time, so it reaches 0 after one second and the logos stay
            // invisible for the remaining four.
            logo1.color = new Color(1, 1, 1, 1 - Time.time + time);
            logo2.color = new Color(1, 1, 1, 1 - Time.time + time);
            yield return null;
        }

        StartCoroutine(Go());
    }

    private void ShowVideo()
    {
        // The skip button sets playback time to the clip's length, moving the video to its end.
        but.onClick.AddListener(() => { vp.time = vp.clip.length; });

        var im = vp.gameObject.GetComponent<RawImage>();
        im.color = Color.white;
        // The screen-sized texture is shared: the player renders into it and the RawImage displays
        // it.
        im.texture = new RenderTexture(Screen.width, Screen.height, 1);
        vp.renderMode = VideoRenderMode.RenderTexture;
        vp.targetTexture = (RenderTexture) im.texture;
        vp.aspectRatio = VideoAspectRatio.FitInside;
        vp.Play();
    }


    void DisplayStuff()
    {
        vp.GetComponent<SubtitleDisplayer>().Text.enabled = false;
        vp.GetComponent<SubtitleDisplayer>().Text2.enabled = false;
        
        // The menu is cloned under whichever Canvas FindObjectOfType returns first.
        Instantiate(Menu, FindObjectOfType<Canvas>().transform);
        
        Bar.gameObject.SetActive(true);
    }
}
