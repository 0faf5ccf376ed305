// Stand-in for the phone's touch screen and keyboard (devices, not rebuilt): the Player reads commands, one a
// line, and runs them between frames, sending what NGUI's UICamera and UIInput would on a real tap or typing.
//   wait N                 runs N frames
//   tap NAME               a tap on the active widget named NAME (the one in front, by depth, if several):
//                          OnPress(true), OnPress(false) and OnClick sent to its object, as UICamera.Notify does
//   click SCRIPT.METHOD    the tap on the button that a prefab wires to that handler (prefab data, not written):
//                          the method runs on the live, active component of that script through an EventDelegate
//   type NAME TEXT         TEXT typed into the active UIInput named NAME, then submitted (its onSubmit delegates)
//   hold NAME              a long press on the active widget named NAME: OnPress(true), a second of frames, OnPress(false)
//   read NAME              prints the text of each active UILabel or TextMesh Pro text named NAME, as the screen shows it
//                          (the player's eyes)
// NAME, and SCRIPT as OBJECT/SCRIPT, may begin with the names of the objects above it (PARENT/NAME), to tell apart
// equals such as a list's rows; a name that ends with #N is the Nth of the equally named objects under its parent.
//   pause                  the phone's home button: the app goes to the background (OnApplicationPause(true) to its scripts)
//   resume [LINK]          the app comes back (OnApplicationPause(false)), opened from LINK if given (its URL scheme)
//   replies FOLDER         the server's data from now on: its reply files are read from FOLDER (NEPTUNE_REPLIES), as the
//                          game's server holds other data after a step (a guild made or joined)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    public static class Touches
    {
        /// <summary>Runs each command of the list in order, echoing it and saying what it reached, or that it found nothing.</summary>
        public static void Run(TextReader commands)
        {
            string line;
            while ((line = commands.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                Console.WriteLine("[Player] > " + line);
                var words = line.Split(new[] { ' ' }, 2);
                var rest = words.Length > 1 ? words[1].Trim() : "";
                int frames;
                if (words[0] == "wait") { if (int.TryParse(rest, out frames)) Engine.Run(frames); else Say("give the frames as a number"); }
                else if (words[0] == "tap") Tap(rest);
                else if (words[0] == "hold") Hold(rest);
                else if (words[0] == "click") Click(rest);
                else if (words[0] == "type") Type(rest);
                else if (words[0] == "read") Read(rest);
                else if (words[0] == "pause") Pause(true);
                else if (words[0] == "resume") { if (rest.Length > 0) Neptune.UrlScheme.NpUrlScheme.Launch(rest); Pause(false); }
                else if (words[0] == "replies") { Environment.SetEnvironmentVariable("NEPTUNE_REPLIES", Path.GetFullPath(rest)); Say("the server answers from " + rest); }
                else Say("not a command (wait N, tap NAME, hold NAME, click SCRIPT.METHOD, type NAME TEXT, read NAME, pause, resume [LINK], replies FOLDER)");
            }
        }

        /// <summary>UICamera's messages for a touch that goes down and up on the object: press, release, click.</summary>
        static void Tap(string name)
        {
            var front = Front(UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && Named(c.transform, name)));
            if (front == null) { Say("nothing to press: no active widget named " + name); return; }
            Said("pressed", front);
            Notify(front.gameObject, "OnPress", true);
            Notify(front.gameObject, "OnPress", false);
            Notify(front.gameObject, "OnClick", null);
        }

        /// <summary>A touch held down on the object for a second, then lifted: a long press, sent without a click.</summary>
        static void Hold(string name)
        {
            var front = Front(UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && c.gameObject.name == name));
            if (front == null) { Say("nothing to press: no active widget named " + name); return; }
            Said("held", front);
            Notify(front.gameObject, "OnPress", true);
            Engine.Run((int)Math.Ceiling(1.1f / Time.unscaledDeltaTime));
            Notify(front.gameObject, "OnPress", false);
        }

        static void Click(string handler)
        {
            int dot = handler.LastIndexOf('.');
            if (dot <= 0) { Say("give the handler as SCRIPT.METHOD"); return; }
            var script = handler.Substring(0, dot);
            int slash = script.LastIndexOf('/');
            var objects = slash < 0 ? null : script.Substring(0, slash);
            script = script.Substring(slash + 1);
            var front = Front(UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                .Where(b => (b.GetType().Name == script || b.GetType().FullName == script) && (objects == null || Named(b.transform, objects))));
            if (front == null) { Say("nothing to press: no active " + script); return; }
            Said("runs on", front);
            new EventDelegate(front, handler.Substring(dot + 1)).Execute();
        }

        static void Type(string nameAndText)
        {
            var words = nameAndText.Split(new[] { ' ' }, 2);
            var front = Front(UnityEngine.Object.FindObjectsOfType(typeof(UIInput)).Cast<UIInput>().Where(i => i.gameObject.name == words[0]));
            if (front == null) { Say("nothing to type into: no active input named " + words[0]); return; }
            Said("typed into", front);
            front.value = words.Length > 1 ? words[1] : "";
            EventDelegate.Execute(front.onSubmit);
        }

        static void Read(string name)
        {
            var labels = UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().Select(l => new { l.transform, l.text })
                .Concat(UnityEngine.Object.FindObjectsOfType(typeof(TMPro.TMP_Text)).Cast<TMPro.TMP_Text>().Select(l => new { l.transform, l.text }))
                .Where(l => l.transform.gameObject.activeInHierarchy && Named(l.transform, name)).ToList();
            if (labels.Count == 0) Say("nothing to read: no active label named " + name);
            foreach (var label in labels) Say(name + ": " + label.text);
        }

        /// <summary>Whether the object's path in the scene ends with the given names; a name that ends with #N is the Nth of
        /// the equally named objects under its parent (a list's rows).</summary>
        static bool Named(Transform t, string names)
        {
            var parts = names.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                int hash = parts[i].LastIndexOf('#'), n;
                if (hash <= 0 || !int.TryParse(parts[i].Substring(hash + 1), out n)) continue;
                parts[i] = parts[i].Substring(0, hash);
                var row = t;
                for (int up = parts.Length - 1 - i; up > 0 && row != null; up--) row = row.parent;
                if (row == null || row.parent == null || Nth(row) != n) return false;
            }
            names = string.Join("/", parts);
            var path = PathOf(t);
            return path == names || path.EndsWith("/" + names);
        }

        /// <summary>Which of the equally named objects under its parent the object is, counted from 1.</summary>
        static int Nth(Transform t)
        {
            int n = 0;
            for (int i = 0; i < t.parent.childCount; i++)
            {
                var sibling = t.parent.GetChild(i);
                if (sibling.name == t.name) n++;
                if (sibling == t) break;
            }
            return n;
        }

        static string PathOf(Transform t)
        {
            var path = t.name;
            for (t = t.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        /// <summary>As the phone's system does: each active object's scripts hear that the app is paused or back.</summary>
        static void Pause(bool paused)
        {
            foreach (var go in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Select(b => b.gameObject).Where(g => g.activeInHierarchy).Distinct().ToList())
                go.SendMessage("OnApplicationPause", paused, SendMessageOptions.DontRequireReceiver);
        }

        static void Say(string what) { Console.WriteLine("[Player]   " + what); }

        /// <summary>Says what the command reached: the object's path in the scene and its scripts.</summary>
        static void Said(string what, Component reached)
        {
            Say(what + " " + PathOf(reached.transform) + " (" + string.Join(", ", reached.GetComponents<MonoBehaviour>().Select(b => b.GetType().Name)) + ")");
        }

        /// <summary>The one in front: the highest depth of its panel and widget (as UICamera's raycast counts), the last made of equals.</summary>
        static T Front<T>(IEnumerable<T> found) where T : Component
        {
            return found.OrderBy(c =>
            {
                var widget = c.GetComponentInChildren<UIWidget>();
                var panel = NGUITools.FindInParents<UIPanel>(c.transform);
                return (panel != null ? panel.depth : 0) * 1000 + (widget != null ? widget.depth : 0);
            }).LastOrDefault();
        }

        /// <summary>As UICamera.Notify: the message goes to the object while it is active, whether or not a script takes it.</summary>
        static void Notify(GameObject go, string message, object value)
        {
            if (go != null && go.activeInHierarchy) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
