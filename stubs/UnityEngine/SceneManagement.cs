// Stand-in for Unity's namespace UnityEngine.SceneManagement: scripts name it in `using` lines and take nothing
// from it (scenes are loaded with Application.LoadLevel), so it holds only a type that makes it exist.
namespace UnityEngine.SceneManagement { static class NamespaceHolder { } }
