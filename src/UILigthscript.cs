using UnityEngine;
using UnityEngine.UI;

public class UILigthscript : MonoBehaviour
{
    public Image img;
    // Update is called once per frame
    void Update()
    {
        // Fill grows 0.4 per second and wraps to empty every 2.5 s.
        img.fillAmount = (img.fillAmount + 0.4f * Time.deltaTime)%1;
    }
}
