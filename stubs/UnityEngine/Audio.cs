// Stand-in for Unity's audio. No sound is loaded, so every AudioClip is a blank one: loaded, one second of
// silence. An AudioSource "plays" its clip: Play and Stop set isPlaying, which turns false again once the
// clip's length has passed on the stand-in's clock (unless it loops). Nothing is heard.
namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded, Loaded, Failed }

    public sealed class AudioClip : Object
    {
        public float length { get { return 1f; } }
        public AudioDataLoadState loadState { get { return AudioDataLoadState.Loaded; } }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float startAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup < startAt + (clip.length - time) / (pitch > 0 ? pitch : 1f)); }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            playing = true;
            startAt = Time.realtimeSinceStartup + delay;
        }
        public void Stop() { playing = false; }
    }
}
