using UnityEngine;
using UnityEngine.UI;

public class SmartLayoutGroup : MonoBehaviour
{
    public int x;
    public int y;
    public GridLayoutGroup gr;
    // Start is called before the first frame update
    void Start()
    {
        // Integer division; x or y of zero throws. Example: 1920 x 1080, x 8, y 4 gives min(240,
        // 270) = 240.
        int a = Mathf.Min(Screen.width/x,Screen.height/y);
        gr.cellSize = new Vector2(a,a);
    }
}
