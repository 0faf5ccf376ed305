// Stand-in for the coderwall library: the game names the namespace only in a using line; a namespace
// exists in an assembly only with a type in it, so this holds one internal type.
namespace coderwall { static class Namespace { } }
