using TMPro;
using UnityEngine;

/// <summary>
/// The two subtitle lines over the intro video; StartPanel turns them off when the video is over.
/// </summary>
public class SubtitleDisplayer : MonoBehaviour
{
    public TextMeshProUGUI Text;
    public TextMeshProUGUI Text2;
}
