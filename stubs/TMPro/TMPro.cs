// Stand-in for TextMesh Pro (TMP_Text, TextMeshProUGUI, TMP_FontAsset, TextAlignmentOptions), written for this project.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Right
    }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        [SerializeField] TMP_FontAsset m_fontAsset;
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] float m_fontSizeMin = 18f;
        [SerializeField] float m_fontSizeMax = 72f;
        [SerializeField] bool m_enableAutoSizing;
        [SerializeField] TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

        public virtual string text { get => m_text; set => m_text = value ?? ""; }
        public TMP_FontAsset font { get => m_fontAsset; set => m_fontAsset = value; }
        public float fontSize { get => m_fontSize; set => m_fontSize = value; }
        public float fontSizeMax { get => m_fontSizeMax; set => m_fontSizeMax = value; }
        public bool enableAutoSizing { get => m_enableAutoSizing; set => m_enableAutoSizing = value; }
        public TextAlignmentOptions alignment { get => m_textAlignment; set => m_textAlignment = value; }

        // Auto sizing, run each frame while active: the largest size (within fontSizeMin..fontSizeMax) at which
        // the text, with glyphs 0.6 em wide and lines 1.2 em high, fills the rect by area and a line fits its height.
        void Update()
        {
            if (!m_enableAutoSizing) return;
            Rect r = rectTransform.rect;
            float w = Math.Max(0f, r.width), h = Math.Max(0f, r.height);
            int chars = Math.Max(1, m_text.Length);
            float fit = Math.Min(h / 1.2f, Mathf.Sqrt(w * h / (0.6f * 1.2f * chars)));
            m_fontSize = Mathf.Clamp(fit, m_fontSizeMin, m_fontSizeMax);
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
