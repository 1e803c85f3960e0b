// Stand-in for the Unity engine (AudioSource, Light, Canvas), written for this project.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        bool playing;
        double startTime;

        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy && clip != null
            && (loop || Engine.GameTime < startTime + clip.length);
        /// <summary>
        /// Playing a disabled source returns silently here; Unity logs a warning.
        /// </summary>
        public void Play() { if (!enabled || !gameObject.activeInHierarchy) return; playing = true; startTime = Engine.GameTime; }
    }

    public class Light : Behaviour
    {
        public float range = 10f;
    }

    public class Canvas : Behaviour { }
}
