// Stand-in for the data assets that Unity keeps in a project's Resources folders (the master data tables, talk
// scripts, settings): not Unity's asset files. A data asset at path P is the file Resources/P.json beside the
// program (the game's project copies 003_Neptune/Resources there), holding the asset's type and its serialized
// fields: {"type": "CardMasterData", "fields": {"list": [{"CardId": 1, ...}]}}.
// The fields are read as Unity's serializer reads them: public or [SerializeField] fields, not [NonSerialized],
// static or readonly; numbers, bools, strings, enums (by name or number), lists and arrays, and [Serializable]
// classes and structs. A serialized field the file leaves out keeps its initial value, and where that is null
// Unity's defaults apply: "" for a string, an empty list or array, a new object for a class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine.StandIn
{
    static class DataFiles
    {
        /// <summary>Unity's limit on nested serialized classes.</summary>
        const int MaxDepth = 10;

        /// <summary>The asset that a data file holds at path, as the type asked for (null if it is not one);
        /// false if there is no file. A bare ScriptableObject asked for without a file is missing too (null,
        /// true): only its file says what it is.</summary>
        internal static bool TryLoad(string path, Type type, out Object asset)
        {
            asset = null;
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return type == typeof(ScriptableObject);
            using (var document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                var root = document.RootElement;
                var typeName = root.GetProperty("type").GetString();
                var assetType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
                if (assetType == null || !typeof(Object).IsAssignableFrom(assetType))
                    throw new InvalidDataException(file + ": no asset type " + typeName);
                if (!type.IsAssignableFrom(assetType)) return true;
                asset = (Object)New(assetType);
                JsonElement fields;
                SetFields(asset, root.TryGetProperty("fields", out fields) ? fields : default(JsonElement), 0);
                asset.name = Path.GetFileName(path);
                return true;
            }
        }

        static object New(Type type)
        {
            if (type.IsValueType) return Activator.CreateInstance(type);
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>Sets the serialized fields of target from the JSON object (undefined: none given).</summary>
        static void SetFields(object target, JsonElement fields, int depth)
        {
            for (var type = target.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || !Serialized(f.FieldType)) continue;
                    JsonElement value;
                    if (fields.ValueKind == JsonValueKind.Object && fields.TryGetProperty(f.Name, out value) && value.ValueKind != JsonValueKind.Null)
                        f.SetValue(target, Read(value, f.FieldType, depth));
                    else if (f.GetValue(target) == null && depth < MaxDepth)
                        f.SetValue(target, Read(default(JsonElement), f.FieldType, depth));
                }
        }

        /// <summary>A value of the type from JSON; from undefined, Unity's default for a field left null.</summary>
        static object Read(JsonElement e, Type type, int depth)
        {
            bool given = e.ValueKind != JsonValueKind.Undefined;
            if (type == typeof(string)) return given ? e.GetString() : "";
            if (type == typeof(bool)) return e.GetBoolean();
            if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(e.GetDecimal(), type, CultureInfo.InvariantCulture);
            var item = Item(type);
            if (item != null)
            {
                var items = given ? e.EnumerateArray().Select(x => Read(x, item, depth + 1)).ToList() : new List<object>();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(item, items.Count);
                    for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var x in items) list.Add(x);
                return list;
            }
            var o = New(type);
            SetFields(o, e, depth + 1);
            return o;
        }

        /// <summary>The item type of a serialized list or array; null for any other type.</summary>
        static Type Item(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        /// <summary>Whether Unity serializes a field of the type (a reference to another asset is not data here).</summary>
        static bool Serialized(Type type)
        {
            if (type == typeof(string) || type.IsPrimitive || type.IsEnum) return true;
            var item = Item(type);
            if (item != null) return Item(item) == null && Serialized(item);
            return type.IsSerializable && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                && !(type.Namespace + ".").StartsWith("System.");
        }
    }
}
