// Stand-in for Unity's engine (UnityEngine): Resources, from the prefabs and assets the host registers, blank placeholders for art.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<(string, Type), Object> placeholders = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => EngineHost.LoadAsset(path);

        public static T Load<T>(string path) where T : Object
        {
            Object found = EngineHost.LoadAsset(path);
            if (found is T asset) return asset;
            if (found is GameObject go) return go.GetComponent<T>();
            Type type = typeof(T);
            // Missing non-component assets get a cached blank named after the path here; Unity
            // returns null instead.
            if (found != null || type.IsAbstract || type == typeof(Object) || typeof(Component).IsAssignableFrom(type)) return null;
            if (!placeholders.TryGetValue((path, type), out Object blank))
            {
                blank = (Object)Activator.CreateInstance(type, true);
                blank.name = path;
                placeholders[(path, type)] = blank;
            }
            return (T)blank;
        }
    }
}
