// Stand-in for the Unity engine (UnityEngine.JsonUtility) over System.Text.Json, fields included.
using System;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        private static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static object FromJson(string json, Type type)
        {
            return JsonSerializer.Deserialize(json, type, options);
        }

        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
        }
    }
}
