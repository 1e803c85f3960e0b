using UnityEngine;
using UnityEngine.UI;

//waoh, surprise, destory button unsued
public class Destroy : MonoBehaviour
{
    /// <summary>
    /// This is public so a UI event can call it to remove the object.
    /// </summary>
    public void Destoy()
    {
        Destroy(gameObject);
    }
}
