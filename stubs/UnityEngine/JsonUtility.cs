// Stand-in for the Unity engine: JsonUtility, the engine's JSON of an object's serialized fields, over System.Text.Json.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static JsonSerializerOptions sOptions;

        /// <summary>The engine's rules: public fields and [SerializeField] ones, no properties, no [NonSerialized]; an engine object is named by its Resources path.</summary>
        internal static JsonSerializerOptions Options
        {
            get
            {
                if (sOptions != null) return sOptions;
                var resolver = new DefaultJsonTypeInfoResolver();
                resolver.Modifiers.Add(FieldsOnly);
                var options = new JsonSerializerOptions
                {
                    TypeInfoResolver = resolver,
                    IncludeFields = true,
                    AllowTrailingCommas = true,
                    ReadCommentHandling = JsonCommentHandling.Skip,
                    NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
                };
                options.Converters.Add(new AssetReferenceConverter());
                sOptions = options;
                return sOptions;
            }
        }

        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            if (info.CreateObject == null && !info.Type.IsAbstract && !info.Type.IsInterface)
            {
                Type type = info.Type;
                info.CreateObject = () => Activator.CreateInstance(type, true);
            }
            foreach (FieldInfo field in SerializedFields(info.Type))
            {
                JsonPropertyInfo p = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                FieldInfo f = field;
                p.Get = o => f.GetValue(o);
                p.Set = (o, v) => f.SetValue(o, v);
                info.Properties.Add(p);
            }
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && !(t.IsClass && t.Assembly == typeof(Object).Assembly && !t.IsSerializable); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
        }

        public static string ToJson(object obj)
        {
            if (obj == null) return string.Empty;
            if (!(obj is Object)) return JsonSerializer.Serialize(obj, obj.GetType(), Options);
            var fields = new Dictionary<string, JsonElement>();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
                fields[f.Name] = JsonSerializer.SerializeToElement(f.GetValue(obj), f.FieldType, Options);
            return JsonSerializer.Serialize(fields);
        }

        public static T FromJson<T>(string json) { return string.IsNullOrEmpty(json) ? default(T) : (T)Read(JsonDocument.Parse(json, DocumentOptions).RootElement, typeof(T)); }

        internal static readonly JsonDocumentOptions DocumentOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

        /// <summary>An object of the type from JSON of its fields; an engine object (a ScriptableObject) is made and its fields read one by one, since within JSON an engine object is a reference.</summary>
        internal static object Read(JsonElement json, Type type)
        {
            if (!typeof(Object).IsAssignableFrom(type)) return json.Deserialize(type, Options);
            return ReadInto(json, Activator.CreateInstance(type, true));
        }

        [ThreadStatic] static Transform sWithin;

        /// <summary>Sets the serialized fields of an engine object (of one of the engine's own components, its public fields) that the JSON names; where a prefab is read, a path of its own children (a/b) names that child, an empty one the prefab's own object.</summary>
        internal static object ReadInto(JsonElement json, object target, Transform within = null)
        {
            Transform outer = sWithin;
            sWithin = within;
            try
            {
                Type type = target.GetType();
                foreach (FieldInfo f in type.Assembly == typeof(Object).Assembly ? type.GetFields(BindingFlags.Instance | BindingFlags.Public) : SerializedFields(type))
                    if (json.TryGetProperty(f.Name, out JsonElement value)) f.SetValue(target, value.Deserialize(f.FieldType, Options));
            }
            finally { sWithin = outer; }
            return target;
        }

        /// <summary>An engine object in JSON: its Resources path as a string, loaded on reading.</summary>
        sealed class AssetReferenceConverter : JsonConverterFactory
        {
            public override bool CanConvert(Type typeToConvert) { return typeof(Object).IsAssignableFrom(typeToConvert); }

            public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options)
            {
                return (JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(typeToConvert));
            }
        }

        sealed class Reference<T> : JsonConverter<T> where T : Object
        {
            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                if (reader.TokenType != JsonTokenType.String) { reader.Skip(); return null; }
                Transform child = sWithin == null ? null : reader.GetString().Length == 0 ? sWithin : sWithin.Find(reader.GetString());
                T own = child == null ? null : (typeToConvert == typeof(GameObject) ? child.gameObject : (Object)child.GetComponent(typeToConvert)) as T;
                return own ?? Resources.Load(reader.GetString(), typeToConvert) as T; // an asset (a clip) named as a child is the asset
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options)
            {
                if (value == null) writer.WriteNullValue(); else writer.WriteStringValue(value.name);
            }
        }
    }
}
