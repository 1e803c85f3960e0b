/*
 * Raises an inspector-configurable UnityEvent whenever the Image on this object is clicked; the
 * hit-test threshold set in Awake lets nearly transparent pixels pass clicks through.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class RaycastMask : MonoBehaviour, IPointerClickHandler
{
    private Image img;

    [SerializeField]
    private MyOwnEvent myOwnEvent = new MyOwnEvent();

    private void Awake()
    {
        img = GetComponent<Image>();
        // Pixels with alpha below 0.02 do not register raycast hits.
        img.alphaHitTestMinimumThreshold = 0.02f;
    }

    [System.Serializable]
    public class MyOwnEvent : UnityEvent { }

    public void OnPointerClick(PointerEventData Eventdata)
    {
        Debug.Log("la");
        MyOwnEventTriggered();
    }

    public MyOwnEvent onMyOwnEvent
    {
        get { return myOwnEvent;  }
        set { myOwnEvent = value; }
    }
    public void MyOwnEventTriggered()
    {
        onMyOwnEvent.Invoke();
    }
}
