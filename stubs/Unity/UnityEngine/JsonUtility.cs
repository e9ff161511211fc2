// Stand-in of the Unity engine's JsonUtility: writes and reads the public and [SerializeField] fields of
// serializable classes and structs (numbers, bools, strings, enums as numbers, arrays and lists, nested
// objects), as Unity's serializer does; properties, static, readonly and [NonSerialized] fields are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var buffer = new MemoryStream();
            var options = new JsonWriterOptions { Indented = prettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var w = new Utf8JsonWriter(buffer, options)) WriteObject(w, obj);
            return Encoding.UTF8.GetString(buffer.ToArray());
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            // This stub creates an instance of any type, including a MonoBehaviour subclass, while
            // Unity's FromJson rejects such types with an ArgumentException.
            object target = Activator.CreateInstance(type, true);
            using (var doc = JsonDocument.Parse(json)) Fill(target, doc.RootElement);
            return target;
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(MonoBehaviour); t = t.BaseType) chain.Insert(0, t);
            foreach (var t in chain)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // This stub leaves out fields that hold UnityEngine.Object references, while Unity's
            // ToJson writes the instance ID of each referenced object.
            if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void WriteObject(Utf8JsonWriter w, object obj)
        {
            w.WriteStartObject();
            foreach (var f in Fields(obj.GetType()))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(char)) w.WriteNumberValue((char)v);
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToDecimal(v));
            else if (t.IsArray || t.IsGenericType)
            {
                var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (var item in (IEnumerable)v) WriteValue(w, item, element);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Activator.CreateInstance(t, true));
        }

        static void Fill(object target, JsonElement json)
        {
            if (json.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON parse error: the root is not an object.");
            foreach (var f in Fields(target.GetType()))
                if (json.TryGetProperty(f.Name, out var value))
                {
                    object read = Read(value, f.FieldType, f.GetValue(target));
                    if (read != null || !f.FieldType.IsValueType) f.SetValue(target, read);
                }
        }

        static object Read(JsonElement e, Type t, object existing)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return t == typeof(string) ? e.GetString() : existing;
                case JsonValueKind.True:
                case JsonValueKind.False: return t == typeof(bool) ? e.GetBoolean() : existing;
                case JsonValueKind.Number:
                    if (t.IsEnum) return Enum.ToObject(t, (long)e.GetDouble());
                    if (t.IsPrimitive && t != typeof(bool)) return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? e.GetDouble() : Math.Truncate(e.GetDouble()), t);
                    return existing;
                case JsonValueKind.Array:
                    if (!t.IsArray && !t.IsGenericType) return existing;
                    var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    var items = e.EnumerateArray().Select(x => Read(x, element, element.IsValueType ? Activator.CreateInstance(element) : null)).ToList();
                    if (t.IsArray)
                    {
                        var array = Array.CreateInstance(element, items.Count);
                        for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                        return array;
                    }
                    var list = (IList)Activator.CreateInstance(t);
                    foreach (var item in items) list.Add(item);
                    return list;
                case JsonValueKind.Object:
                    if (t.IsPrimitive || t == typeof(string) || t.IsEnum || t.IsArray || t.IsGenericType) return existing;
                    var obj = existing ?? Activator.CreateInstance(t, true);
                    Fill(obj, e);
                    return obj;
                default: return existing;
            }
        }
    }
}
