// Stand-in for DeviceKit: the game names the namespace only in using lines; a namespace exists in an
// assembly only with a type in it, so this holds one internal type.
namespace DeviceKit { static class Namespace { } }
