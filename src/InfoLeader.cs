/*
 * Opens a character panel on click and plays a flip, pulse and particle animation on request.
 * `OnClick` fills the panel's `MiniChooseCharac` with `perso.ld` when `leadetint` is -1, or with
 * the fixed index `leadetint` otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class InfoLeader : MonoBehaviour
{
    [SerializeField] private GameObject infoPanel;

    public GameObject particles; //particule pour effet wtf
    
    [SerializeField] public int leadetint = -1;
    public void OnClick()
    {

        Debug.Log("CLICK");
        MiniChooseCharac inst = Instantiate(infoPanel, FindObjectOfType<Canvas>().transform).GetComponent<MiniChooseCharac>();
        if(leadetint == -1) //No Leader
        {
            inst.PutLdr(GameStateController.Instance.perso.ld);
        }
        else
        {
            inst.PutLd(leadetint);
        }
        

        
    }

    public void AnimMe()
    {
        // The coroutine is started on `GameStateController`, so it runs under that controller
        // rather than under this component.
        GameStateController.Instance.StartCoroutine(Anim());
    }
    public IEnumerator Anim()
    {
        float t = Time.time;
        while (Time.time - t < 0.66f)
        {
            // cos(6π·dt) flips the first grandchild's x scale through about two full cycles in
            // 0.66 s, including mirrored negative values.
            transform.GetChild(0).GetChild(0).localScale = new Vector3(Mathf.Cos(3 * Mathf.PI * 2 * (Time.time - t) + 0), 1, 1);
            yield return null;
        }
        transform.GetChild(0).GetChild(0).localScale = Vector3.one;
        t = Time.time;
        while (Time.time - t < 0.5f)
        {
            // Uniform scale goes from 1.0 up to 1.4 at 0.25 s and back to 1.0 at 0.5 s. The
            // particles then show for 4 s.
            transform.GetChild(0).GetChild(0).localScale = (1.2f - 0.2f * Mathf.Cos(2 * Mathf.PI * 2 * (Time.time - t))) * Vector3.one;
            yield return null;
        }
        transform.GetChild(0).GetChild(0).localScale = Vector3.one;
        particles.SetActive(true);
        yield return new WaitForSeconds(4);
        particles.SetActive(false);
    }
}
