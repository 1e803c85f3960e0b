// Stand-in for Unity UI (LayoutElement, GridLayoutGroup, Horizontal and VerticalLayoutGroup), written for this project.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] float m_MinWidth = -1, m_MinHeight = -1, m_PreferredWidth = -1, m_PreferredHeight = -1;

        public float minWidth { get => m_MinWidth; set => m_MinWidth = value; }
        public float minHeight { get => m_MinHeight; set => m_MinHeight = value; }
        public float preferredWidth { get => m_PreferredWidth; set => m_PreferredWidth = value; }
        public float preferredHeight { get => m_PreferredHeight; set => m_PreferredHeight = value; }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100);
        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
    }

    // Horizontal: the active children side by side from the left edge, each over the full height; vertical: one
    // under the other from the top, each over the full width. A child is as long as its LayoutElement's preferred
    // size, else its own size. Redone each frame, as Unity's layout rebuild.
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        void Update()
        {
            int a = this is VerticalLayoutGroup ? 1 : 0;
            float at = 0;
            foreach (Transform c in transform)
            {
                if (!c.gameObject.activeSelf) continue;
                var rt = (RectTransform)c;
                var le = c.GetComponent<LayoutElement>();
                float pref = le == null ? -1 : a == 0 ? le.preferredWidth : le.preferredHeight;
                float len = pref >= 0 ? pref : rt.rect.size[a];
                rt.anchorMin = new Vector2(0, a);
                rt.anchorMax = new Vector2(a, 1);
                Vector2 v = Vector2.zero;
                v[a] = len;
                rt.sizeDelta = v;
                v[a] = a == 0 ? at + rt.pivot.x * len : -(at + (1 - rt.pivot.y) * len);
                rt.anchoredPosition = v;
                at += len;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
