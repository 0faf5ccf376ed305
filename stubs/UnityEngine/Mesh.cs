// Stand-in for UnityEngine.Mesh: a plain object; Unity keeps the geometry on the graphics device.
namespace UnityEngine
{
    public sealed class Mesh : Object { }
}
