/*
 * Hides img1, then over one second slides img2 down by a full screen height before destroying this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyRobot : MonoBehaviour
{
    public GameObject img1;
    public Transform img2;
    public void Destoy()
    {
        StartCoroutine(DDestoy());
    }
    public IEnumerator DDestoy()
    {
        img1.SetActive(false);
        float t = Time.time;
        float tt = 1f;
        while (Time.time-t<tt)
        {
            // The offset grows linearly, for example half a screen height after 0.5 s.
            img2.localPosition = new Vector2(0, -Screen.height * ((Time.time - t) / tt));
            yield return true;
        }
        Destroy(gameObject);
    }
}
