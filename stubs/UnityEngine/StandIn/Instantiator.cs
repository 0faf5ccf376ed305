// The stand-in's Instantiate: a copy of an object with its components and children. As in Unity, serialized
// fields (public or [SerializeField], not [NonSerialized]) are copied, and references into the copied
// hierarchy are pointed at the copies; a serialized string is never null (Unity's serializer gives "").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    static class Instantiator
    {
        internal static Object Copy(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null) return original.CopyAsset();

            var map = new Dictionary<Object, Object>();
            var copy = Clone(sourceGo, map);
            copy.name = sourceGo.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            var wakeList = copy.SelfAndChildren().Where(g => g.activeInHierarchy).ToList();
            Engine.ActivationChanged(new List<GameObject>(), wakeList);
            return map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) go.SetActiveQuietly(false);
            map[src] = go;
            var st = src.transform;
            var t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[st] = t;
            foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.components.Add(cc);
                cc.gameObject = go;
                var b = c as Behaviour;
                if (b != null && !b.enabled) ((Behaviour)cc).SetEnabledQuietly(false);
                if (cc is MonoBehaviour) Engine.Track((MonoBehaviour)cc);
                map[c] = cc;
            }
            foreach (Transform child in st)
            {
                var cg = Clone(child.gameObject, map);
                cg.transform.SetParentQuietly(t);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var type = src.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                    object value;
                    // A null array, List or serializable class field stays null in the copy here.
                    // Unity's serializer instead fills such a field with an empty array, an empty
                    // list or a new instance, so only a string gets its empty value in this stub.
                    if (Remap(f.GetValue(src), map, depth, out value)) f.SetValue(dst, value ?? (f.FieldType == typeof(string) ? "" : null));
                }
        }

        /// <summary>The copy of a serialized value: false for a type that Unity does not serialize (left as constructed).</summary>
        static bool Remap(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            // A value of the engine's or the runtime's is copied as it is; a serialized struct of the scripts' own holds
            // references, which are pointed at the copies as a class's are.
            if (value == null || value is string || value.GetType().IsValueType && (!value.GetType().IsSerializable || value.GetType().IsPrimitive
                || value.GetType().IsEnum || value.GetType().Assembly == typeof(Object).Assembly || value.GetType().Assembly == typeof(object).Assembly)) return true;
            var o = value as Object;
            if (!ReferenceEquals(o, null)) { Object m; if (map.TryGetValue(o, out m)) result = m; return true; }
            if (depth > 7) return false;
            var array = value as Array;
            if (array != null)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) { object item; Remap(copy.GetValue(i), map, depth + 1, out item); copy.SetValue(item, i); }
                result = copy;
                return true;
            }
            var type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (System.Collections.IList)Activator.CreateInstance(type);
                foreach (var item in (System.Collections.IList)value) { object c; Remap(item, map, depth + 1, out c); copy.Add(c); }
                result = copy;
                return true;
            }
            if (!type.IsSerializable || typeof(Delegate).IsAssignableFrom(type) || type.Assembly == typeof(object).Assembly) return false;
            // The clone takes the value's runtime type, so a field declared as a base class but
            // holding a subclass keeps the subclass here. Without SerializeReference, Unity's
            // serializer rebuilds it as the field's declared type.
            var clone = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null) ctor.Invoke(clone, null);
            CopyFields(value, clone, map, depth + 1);
            result = clone;
            return true;
        }
    }
}
