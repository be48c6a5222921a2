// Stand-in for Unity's asset loading and serialization: Resources.Load reads the game's prefabs and
// assets from Resources/<path>.json (the format is in the README), and Instantiate copies serialized
// members with references remapped into the new copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        internal static Object Load(string path, Type type)
        {
            if (!cache.TryGetValue(path, out Object loaded))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file)) return null;
                using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
                    cache[path] = loaded = Serial.LoadFile(document.RootElement, Path.GetFileName(path));
            }
            return type.IsInstanceOfType(loaded) ? loaded : null;
        }
    }

    internal static class Serial
    {
        static readonly Assembly stubs = typeof(Serial).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Public and [SerializeField] fields through the base classes; all fields of the stand-in's own types.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (!fields.TryGetValue(type, out FieldInfo[] found))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                                    && (f.IsPublic || t.Assembly == stubs || f.IsDefined(typeof(SerializeField)))));
                fields[type] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>A new instance whose serialized arrays, lists and [Serializable] classes are not left null.</summary>
        internal static object Create(Type type)
        {
            object made = Activator.CreateInstance(type, true);
            foreach (FieldInfo field in Fields(type))
            {
                Type t = field.FieldType;
                if (field.GetValue(made) != null) continue;
                if (t.IsArray) field.SetValue(made, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) field.SetValue(made, Activator.CreateInstance(t));
                else if (t.IsClass && !t.IsAbstract && (t.Attributes & TypeAttributes.Serializable) != 0 && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)) field.SetValue(made, Create(t));
            }
            return made;
        }

        internal static void CopyMembers(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in Fields(source.GetType()))
                field.SetValue(target, Copy(field.GetValue(source), map));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array array:
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                    return copy;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            if (value.GetType().IsValueType) return value;
            object made = Activator.CreateInstance(value.GetType(), true);
            CopyMembers(value, made, map);
            return made;
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
            ?? throw new TypeLoadException("No type " + name);

        /// <summary>A file with a "type" is an asset of that class; any other is a prefab.</summary>
        internal static Object LoadFile(JsonElement root, string name)
        {
            if (root.TryGetProperty("type", out JsonElement type))
            {
                var asset = (Object)Create(FindType(type.GetString()));
                asset.name = name;
                SetMembers(asset, root, null);
                if (asset is ScriptableObject) World.Send(asset, "OnEnable");
                return asset;
            }
            var made = new List<(object, JsonElement)>();
            GameObject prefab = Build(root, made);
            foreach (var (component, entry) in made) SetMembers(component, entry, prefab);
            return prefab;
        }

        static GameObject Build(JsonElement node, List<(object, JsonElement)> made)
        {
            var go = new GameObject { name = Text(node, "name") ?? "GameObject", tag = Text(node, "tag") ?? "Untagged" };
            if (node.TryGetProperty("active", out JsonElement active)) go.active = active.GetBoolean();
            var entries = node.TryGetProperty("components", out JsonElement list)
                ? list.EnumerateArray().Select(e => (type: FindType(Text(e, "type")), entry: e)).ToList()
                : new List<(Type type, JsonElement entry)>();
            var own = entries.FirstOrDefault(e => typeof(Transform).IsAssignableFrom(e.type));
            var transform = own.type == null ? new Transform() : (Transform)Create(own.type);
            Add(go, transform, own.type == null ? (JsonElement?)null : own.entry, made);
            foreach (var (type, entry) in entries.Where(e => !typeof(Transform).IsAssignableFrom(e.type)))
                Add(go, (Component)Create(type), entry, made);
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Transform childTransform = Build(child, made).transform;
                    childTransform.parentTransform = transform;
                    transform.children.Add(childTransform);
                }
            return go;
        }

        static void Add(GameObject go, Component component, JsonElement? entry, List<(object, JsonElement)> made)
        {
            component.owner = go;
            go.components.Add(component);
            if (entry.HasValue) made.Add((component, entry.Value));
        }

        static string Text(JsonElement node, string key) => node.TryGetProperty(key, out JsonElement value) ? value.GetString() : null;

        static void SetMembers(object target, JsonElement node, GameObject prefab)
        {
            foreach (JsonProperty member in node.EnumerateObject())
            {
                if (member.Name == "type") continue;
                Type type = target.GetType();
                FieldInfo field = Fields(type).FirstOrDefault(f => f.Name == member.Name);
                if (field != null)
                {
                    field.SetValue(target, Read(member.Value, field.FieldType, prefab));
                    continue;
                }
                PropertyInfo property = type.GetProperty(member.Name);
                if (property == null || property.DeclaringType.Assembly != stubs || !property.CanWrite)
                    throw new MissingMemberException(type.FullName, member.Name);
                property.SetValue(target, Read(member.Value, property.PropertyType, prefab));
            }
        }

        static object Read(JsonElement value, Type type, GameObject prefab)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                case JsonValueKind.Number: return Convert.ChangeType(value.GetDouble(), type);
                case JsonValueKind.Array:
                    Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    var items = value.EnumerateArray().Select(v => Read(v, element, prefab)).ToArray();
                    Array array = Array.CreateInstance(element, items.Length);
                    Array.Copy(items, array, items.Length);
                    return type.IsArray ? array : Activator.CreateInstance(type, array);
                case JsonValueKind.Object:
                    object made = Create(type);
                    SetMembers(made, value, prefab);
                    return made;
            }
            string text = value.GetString();
            if (type.IsEnum) return Enum.Parse(type, text);
            if (text.StartsWith("@")) return Resources.Load(text.Substring(1), type);
            if (!text.StartsWith("#")) return text;
            Transform found = text == "#" ? prefab.transform : prefab.transform.Find(text.Substring(1));
            if (found is null) throw new ArgumentException("No object " + text + " in " + prefab.name);
            return type == typeof(GameObject) ? found.gameObject : (object)found.gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }
    }
}
