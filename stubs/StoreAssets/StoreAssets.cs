// Stand-in for the store assets ShinyEffectForUGUI (Coffee), SoftMaskScript (Randomchaos) and Chart And Graph, written for this project.
using UnityEngine;
using UnityEngine.EventSystems;

namespace Coffee.UIExtensions
{
    public class ShinyEffectForUGUI : UIBehaviour
    {
        [SerializeField] float m_Location = 0f;
        [SerializeField] float m_Rotation = 0f;
        public float location { get => m_Location; set => m_Location = Mathf.Clamp01(value); }
        public float rotation { get => m_Rotation; set => m_Rotation = Mathf.Clamp(value, -180f, 180f); }
    }
}

namespace RandomchaosLtd.SAUIM
{
    public class SoftMaskScript : MonoBehaviour
    {
        public Texture AlphaMask;
    }
}

namespace ChartAndGraph
{
    // Holds the namespace that `using ChartAndGraph;` names; nothing of the asset is called.
    public static class ChartAndGraphNamespace { }
}
