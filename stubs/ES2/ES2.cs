// Replacement for the Easy Save 2 asset (ES2): the third-party save library the game's saves go
// through. Paths are "<file>?tag=<name>"; a relative file lies under
// Application.persistentDataPath. One file per save, written as plain text: one line per tag,
// "<tag><TAB><value as JSON>". Values are numbers, bool, string, enums (by name), structs such as
// Vector3 (by their fields), Texture2D (by name), lists, dictionaries (as [key, value] pairs) and
// the game's own classes (LifeForm, ship_object) by their public fields and read-write properties
// together with their runtime type, so a FlightCrew comes back as a FlightCrew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    private const string TagMark = "?tag=";
    private const string TypeKey = "$type";

    /// <summary>
    /// Keeps text such as "&lt;color=red&gt;" readable in the file; line breaks stay escaped.
    /// </summary>
    private static readonly JsonSerializerOptions plain = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>
    /// Whether each type is kept inside a saved object (see IsKept).
    /// </summary>
    private static readonly Dictionary<Type, bool> kept = new Dictionary<Type, bool>();

    public static void Save<T>(T data, string identifier)
    {
        Write(identifier, ToNode(data));
    }

    public static void Save<T>(List<T> data, string identifier)
    {
        Write(identifier, ToNode(data));
    }

    public static void Save<TKey, TValue>(Dictionary<TKey, TValue> data, string identifier)
    {
        Write(identifier, ToNode(data));
    }

    /// <summary>
    /// A missing file or tag throws, as the asset does.
    /// </summary>
    public static T Load<T>(string identifier)
    {
        return (T)FromNode(Read(identifier), typeof(T));
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return (List<T>)FromNode(Read(identifier), typeof(List<T>));
    }

    public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
    {
        return (Dictionary<TKey, TValue>)FromNode(Read(identifier), typeof(Dictionary<TKey, TValue>));
    }

    /// <summary>
    /// With a tag: whether the file holds that tag. Without: whether the file exists.
    /// </summary>
    public static bool Exists(string identifier)
    {
        string file = FilePath(identifier);
        string tag = Tag(identifier);
        if (tag == null)
        {
            return File.Exists(file);
        }
        return File.Exists(file) && ReadTags(file).ContainsKey(tag);
    }

    /// <summary>
    /// Removes the whole file.
    /// </summary>
    public static void Delete(string identifier)
    {
        File.Delete(FilePath(identifier));
    }

    private static string FilePath(string identifier)
    {
        int mark = identifier.IndexOf(TagMark, StringComparison.Ordinal);
        string file = mark < 0 ? identifier : identifier.Substring(0, mark);
        return Path.Combine(Application.persistentDataPath, file);
    }

    private static string Tag(string identifier)
    {
        int mark = identifier.IndexOf(TagMark, StringComparison.Ordinal);
        return mark < 0 ? null : identifier.Substring(mark + TagMark.Length);
    }

    /// <summary>
    /// The file's tags in file order, each with its value still as JSON text.
    /// </summary>
    private static Dictionary<string, string> ReadTags(string file)
    {
        Dictionary<string, string> tags = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(file))
        {
            int tab = line.IndexOf('\t');
            tags[line.Substring(0, tab)] = line.Substring(tab + 1);
        }
        return tags;
    }

    /// <summary>
    /// Sets the tag's value, keeping the file's other tags.
    /// </summary>
    private static void Write(string identifier, JsonNode value)
    {
        string file = FilePath(identifier);
        Dictionary<string, string> tags = File.Exists(file) ? ReadTags(file) : new Dictionary<string, string>();
        tags[Tag(identifier)] = value == null ? "null" : value.ToJsonString(plain);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllLines(file, tags.Select(tag => tag.Key + "\t" + tag.Value));
    }

    private static JsonNode Read(string identifier)
    {
        return JsonNode.Parse(ReadTags(FilePath(identifier))[Tag(identifier)]);
    }

    private static bool IsList(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
    }

    private static bool IsDictionary(Type type)
    {
        return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>);
    }

    /// <summary>
    /// Public instance fields, and for classes also public read-write properties (such as
    /// ship_object.durability).
    /// </summary>
    private static IEnumerable<MemberInfo> Members(Type type)
    {
        IEnumerable<MemberInfo> fields = type.GetFields(BindingFlags.Public | BindingFlags.Instance);
        if (type.IsValueType)
        {
            return fields;
        }
        return fields.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(property => property.GetIndexParameters().Length == 0 && property.GetGetMethod() != null && property.GetSetMethod() != null));
    }

    private static Type MemberType(MemberInfo member)
    {
        return member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;
    }

    /// <summary>
    /// Whether a member of this type is saved with the object that holds it: plain values,
    /// Texture2D, lists and dictionaries of kept types, and structs or classes (with a
    /// parameterless constructor) whose members are all kept, such as Vector3 or a crew member's
    /// needs and schedule. Members that reach into the scene (GameObject, Sprite, components, or
    /// objects that hold them, such as a room, a ship_object or the crew animation) are not saved
    /// and keep what the constructor gives them.
    /// </summary>
    private static bool IsKept(Type type)
    {
        if (type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal) || type == typeof(Texture2D))
        {
            return true;
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsInterface || type.IsAbstract || type == typeof(object) || type.IsArray)
        {
            return false;
        }
        if (IsList(type) || IsDictionary(type))
        {
            return type.GetGenericArguments().All(IsKept);
        }
        if (type.IsGenericType || (!type.IsValueType && type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) == null))
        {
            return false;
        }
        if (!kept.TryGetValue(type, out bool result))
        {
            // Assumed kept while its members are checked, so a type that refers to itself ends.
            kept[type] = true;
            result = Members(type).All(member => IsKept(MemberType(member)));
            kept[type] = result;
        }
        return result;
    }

    private static JsonNode ToNode(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value is Texture2D texture)
        {
            return texture == null ? null : JsonValue.Create(texture.name);
        }
        if (value is Enum)
        {
            return JsonValue.Create(value.ToString());
        }
        if (value is string || value is decimal || value.GetType().IsPrimitive)
        {
            return JsonSerializer.SerializeToNode(value, value.GetType());
        }
        if (value is IDictionary dictionary)
        {
            JsonArray pairs = new JsonArray();
            foreach (DictionaryEntry entry in dictionary)
            {
                pairs.Add(new JsonArray(ToNode(entry.Key), ToNode(entry.Value)));
            }
            return pairs;
        }
        if (value is IList list)
        {
            JsonArray items = new JsonArray();
            foreach (object item in list)
            {
                items.Add(ToNode(item));
            }
            return items;
        }
        JsonObject members = new JsonObject();
        if (!value.GetType().IsValueType)
        {
            members[TypeKey] = value.GetType().FullName;
        }
        foreach (MemberInfo member in Members(value.GetType()))
        {
            Type memberType = MemberType(member);
            if (IsKept(memberType))
            {
                object memberValue = member is FieldInfo field ? field.GetValue(value) : ((PropertyInfo)member).GetValue(value);
                members[member.Name] = ToNode(memberValue);
            }
        }
        return members;
    }

    private static object FromNode(JsonNode node, Type type)
    {
        if (node == null)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type == typeof(Texture2D))
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.name = node.GetValue<string>();
            return texture;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, node.GetValue<string>());
        }
        if (type == typeof(string) || type.IsPrimitive || type == typeof(decimal))
        {
            return node.Deserialize(type);
        }
        if (IsDictionary(type))
        {
            Type[] arguments = type.GetGenericArguments();
            IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
            foreach (JsonNode pair in node.AsArray())
            {
                dictionary.Add(FromNode(pair[0], arguments[0]), FromNode(pair[1], arguments[1]));
            }
            return dictionary;
        }
        if (IsList(type))
        {
            Type element = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            foreach (JsonNode item in node.AsArray())
            {
                list.Add(FromNode(item, element));
            }
            return list;
        }
        JsonObject members = node.AsObject();
        if (members.TryGetPropertyValue(TypeKey, out JsonNode typeName))
        {
            type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(assembly => assembly.GetType(typeName.GetValue<string>()))
                .FirstOrDefault(found => found != null) ?? type;
        }
        object value = Activator.CreateInstance(type, true);
        foreach (MemberInfo member in Members(type))
        {
            if (members.TryGetPropertyValue(member.Name, out JsonNode memberNode))
            {
                object memberValue = FromNode(memberNode, MemberType(member));
                if (member is FieldInfo field)
                {
                    field.SetValue(value, memberValue);
                }
                else
                {
                    ((PropertyInfo)member).SetValue(value, memberValue);
                }
            }
        }
        return value;
    }
}
