using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// Plays the elected leader's end clip on the end screen: a win clip when it is the human.
/// </summary>
public class showVidEnd : MonoBehaviour
{
    public VideoPlayer vp;
    /// <summary>
    /// One clip per leader, index = leader number.
    /// </summary>
    public List<VideoClip> wins;
    public List<VideoClip> loses;

    public void Startvideo(int leader, bool win)
    {
        vp.clip = win ? wins[leader] : loses[leader];
        vp.Play();
    }
}
