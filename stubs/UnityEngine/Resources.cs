// Stand-in for UnityEngine.Resources: the game's art is not here, so each path loads as a blank placeholder
// of the type asked for (a prefab is a GameObject asset, outside the scene until instantiated, that the host's
// PrefabMade dresses). The same path and type give the same object back, as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        /// <summary>Set by the host: dresses a prefab that is loaded (the empty GameObject asset, named after the path's last part).</summary>
        public static Action<GameObject> PrefabMade;

        /// <summary>Without a type Unity answers whatever the path holds; the stand-in answers a prefab.</summary>
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            // No asset has an empty path (a caller that found no file name for its asset asks for one).
            if (string.IsNullOrEmpty(path)) return null;
            // A prefab is one asset, whatever type it is asked as: the component asked for is the prefab's own.
            if (systemTypeInstance == typeof(Object)) systemTypeInstance = typeof(GameObject);
            if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                var prefab = (GameObject)Load(path, typeof(GameObject));
                return systemTypeInstance == typeof(Transform) ? prefab.transform : prefab.GetComponent(systemTypeInstance) ?? prefab.AddComponent(systemTypeInstance);
            }
            Object asset;
            if (loaded.TryGetValue((path, systemTypeInstance), out asset) && asset != null) return asset;
            // A data asset (a master data table, ...) is read from its data file, not made blank.
            if (!StandIn.DataFiles.TryLoad(path, systemTypeInstance, out asset))
                asset = Placeholder(path.Substring(path.LastIndexOf('/') + 1), systemTypeInstance);
            loaded[(path, systemTypeInstance)] = asset;
            return asset;
        }
        public static ResourceRequest LoadAsync(string path) { return new ResourceRequest { loaded = Load(path) }; }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
        public static void UnloadAsset(Object assetToUnload) { }

        static Object Placeholder(string name, Type type)
        {
            if (type == typeof(GameObject))
            {
                var prefab = new GameObject(name, asset: true);
                PrefabMade?.Invoke(prefab);
                return prefab;
            }
            if (type.IsAbstract) return null;
            var o = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (Object)Activator.CreateInstance(type, true)
                : (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
            o.name = name;
            return o;
        }
    }
}
