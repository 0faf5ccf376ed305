// Stand-in for CriWare: the game names the namespace only in using lines; a namespace exists in an
// assembly only with a type in it, so this holds one internal type.
namespace CriWare { static class Namespace { } }
