/*
 * Component that exposes the leader image SecteurView shows or hides over a planet button.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlaneteCompagnon : MonoBehaviour
{
    [SerializeField]
    public Image leaderimg;
}
