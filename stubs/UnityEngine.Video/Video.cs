// Stand-in for the Unity engine (UnityEngine.Video: VideoPlayer playing a placeholder clip of a set length), written for this project.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, RenderTexture }
    public enum VideoAspectRatio { FitHorizontally, FitInside }

    public class VideoClip : Object
    {
        public double length { get; set; } = 10.0;
    }

    public class VideoPlayer : MonoBehaviour
    {
        [SerializeField] VideoClip m_Clip;
        public VideoRenderMode renderMode = VideoRenderMode.CameraFarPlane;
        public RenderTexture targetTexture;
        public VideoAspectRatio aspectRatio = VideoAspectRatio.FitHorizontally;
        double m_Time;
        bool m_Playing;

        public VideoClip clip { get => m_Clip; set { m_Clip = value; m_Time = 0; m_Playing = false; } }
        public double time { get => m_Time; set => m_Time = value; }
        public bool isPlaying => m_Playing;

        public void Play() { if (m_Clip != null) m_Playing = true; }

        // Playback follows game time; the clip ends (isPlaying false) once time reaches its length.
        void Update()
        {
            if (!m_Playing) return;
            m_Time += Time.deltaTime;
            if (m_Time >= m_Clip.length) { m_Time = m_Clip.length; m_Playing = false; }
        }
    }
}
