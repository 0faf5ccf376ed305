// Stand-in for Unity's namespaces UnityEngine.UI, .Events, .EventSystems and .Rendering: the scripts name them
// in `using` lines and take nothing from them, so each holds only a type that makes it exist (a namespace with
// no type in it is not seen from another assembly).
namespace UnityEngine.UI { static class NamespaceHolder { } }
namespace UnityEngine.Events { static class NamespaceHolder { } }
namespace UnityEngine.EventSystems { static class NamespaceHolder { } }
namespace UnityEngine.Rendering { static class NamespaceHolder { } }
