// Stand-in for FlatBuffers: the game names the namespace only in a using line (the Google.FlatBuffers
// package declares Google.FlatBuffers instead); a namespace exists in an assembly only with a type in it,
// so this holds one internal type.
namespace FlatBuffers { static class Namespace { } }
