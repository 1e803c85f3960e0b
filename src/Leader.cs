/*
 * Asset that describes one leader: sprites, a description key, starting integers, a Race and two
 * float lists; the map views show its logoactif sprite as a marker.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Leader")]
public class Leader : ScriptableObject
{
    public Sprite sprite;
    public Sprite back;
    public Sprite logoactif;
    public Sprite logopassif;
    public string desckey;
    public int StartTune;
    public int number;
    public Race race;
    public int startsit;
    public List<float> Menuborders;
    public List<float> Mainborders;
}
