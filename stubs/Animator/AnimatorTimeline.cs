// Stand-in for the Animator timeline asset's player: it keeps which take plays and its running time, which
// the scene's AnimatorData steps on the frame loop while playing. The takes themselves are scene data that
// is not here, so nothing is animated and a take does not end by itself.
using UnityEngine;

public class AnimatorData : MonoBehaviour
{
    void Update()
    {
        if (AnimatorTimeline.isPlaying) AnimatorTimeline.runningTime += Time.deltaTime;
    }
}

public static class AnimatorTimeline
{
    const float FramesPerSecond = 30f;

    public static string nowPlayingTake;
    public static float runningTime;
    public static bool isPlaying;

    public static AnimatorData aData { get { return Object.FindObjectOfType<AnimatorData>(); } }

    public static void Play(string take, bool loop) { PlayFromFrame(take, 0f, loop); }

    public static void PlayFromFrame(string take, float frame, bool loop = false)
    {
        nowPlayingTake = take;
        runningTime = frame / FramesPerSecond;
        isPlaying = true;
    }

    public static void Pause() { isPlaying = false; }
    public static void Resume() { isPlaying = nowPlayingTake != null; }
    public static void Stop()
    {
        isPlaying = false;
        nowPlayingTake = null;
        runningTime = 0f;
    }
}
