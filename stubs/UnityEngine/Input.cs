// Stand-in for UnityEngine.Input and the touch keyboard: the player has no touch screen and no keys, so
// there are no touches and no key presses; a keyboard holds its text until it is closed.
namespace UnityEngine
{
    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static int touchCount { get { return 0; } }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    public enum TouchScreenKeyboardType { Default }

    public class TouchScreenKeyboard
    {
        public string text { get; set; }
        public bool active { get; set; }
        /// <summary>Nobody types on the stand-in: the input is done, with its text as it was, once closed.</summary>
        public bool done { get { return !active; } }
        public bool wasCanceled { get { return false; } }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
        {
            return new TouchScreenKeyboard { text = text, active = true };
        }
    }
}
