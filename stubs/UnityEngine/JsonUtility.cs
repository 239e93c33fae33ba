// Stand-in for Unity's JsonUtility: reads JSON into public and [SerializeField] fields, nested
// [Serializable] classes, arrays and lists, with enums as numbers, as Unity's serializer does.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => (T) Read(JsonDocument.Parse(json).RootElement, typeof(T), null);

        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            Read(JsonDocument.Parse(json).RootElement, objectToOverwrite.GetType(), objectToOverwrite);

        private static object Read(JsonElement json, Type type, object target)
        {
            if (json.ValueKind == JsonValueKind.Null) return null;
            if (type == typeof(string)) return json.GetString();
            if (type == typeof(bool)) return json.GetBoolean();
            if (type.IsEnum) return Enum.ToObject(type, json.GetInt64());
            if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type.IsArray)
            {
                var items = json.EnumerateArray().Select(item => Read(item, type.GetElementType(), null)).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                items.CopyTo(array, 0);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                var list = (IList) Activator.CreateInstance(type);
                foreach (var item in json.EnumerateArray()) list.Add(Read(item, type.GetGenericArguments()[0], null));
                return list;
            }
            target = target ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type));
            for (var t = type; t != null; t = t.BaseType)
            foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Unity's serializer skips public fields marked [NonSerialized] and fields whose
                // type it cannot serialize; this stub checks neither and fills any public or
                // [SerializeField] field the JSON names.
                var serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                if (serialized && json.TryGetProperty(field.Name, out var value))
                    field.SetValue(target, Read(value, field.FieldType, null));
            }
            return target;
        }
    }
}
