// Stand-in for FlatBuffers: the game names the namespace only in a using line (the Google.FlatBuffers
// package declares Google.FlatBuffers instead).
namespace FlatBuffers { }
