// Stand-in for UnityEngine.CanvasGroup: a component of Unity's UI that keeps whether its UI takes touches.
// Nothing is touched here.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}
