/*
 * Asset that pairs a description key with a sprite; it carries no behaviour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "PlaneteType")]
public class PlaneteType : ScriptableObject
{
    public string desckey;
    public Sprite nsprite;
}
