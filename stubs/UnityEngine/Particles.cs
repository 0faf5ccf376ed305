// Stand-in for UnityEngine.ParticleSystem: a component that keeps its settings. Unity simulates and draws the
// particles; there are none here, so Play, Pause, Stop, Simulate and Emit have nothing to do. As in Unity, it
// comes with its renderer.
namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public sealed class ParticleSystem : Component
    {
        public float duration { get { return 5f; } }
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; } = 10f;

        public void Play() { Play(true); }
        public void Play(bool withChildren) { }
        public void Pause() { }
        public void Stop() { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
    }
}
