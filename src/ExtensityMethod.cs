/*
 * Helpers for lists and GameObjects: removing null entries from a list, destroying an object at
 * once, and finding components in children by their plain type name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ExtensityMethodLibrary
{
    public static class ExtensityMethod
    {
        public static void ClearNullItem<T>(ref List<T> list)
        {
            // The second test catches destroyed Unity objects: their C# reference is not null, yet
            // UnityEngine.Object's equality treats them as null.
            list.RemoveAll(item => item == null || (item is Object && (item as Object) == null));
        }

        public static void DestroyObject(this GameObject gameObject)
        {
            // DestroyImmediate removes the object at once instead of at the end of the frame.
            Object.DestroyImmediate(gameObject);
        }

        public static Component GetComponentInChildren(this GameObject gameObject, string typeName, bool includeInactive)
        {
            List<Component> components = GetComponentsInChildren(gameObject, typeName, includeInactive);
            // Returns the first match in GetComponentsInChildren order, or null when there is
            // none.
            return components.Count > 0 ? components[0] : null;
        }

        public static List<Component> GetComponentsInChildren(this GameObject gameObject, string typeName, bool includeInactive)
        {
            List<Component> result = new List<Component>();
            foreach (Component component in gameObject.GetComponentsInChildren<Component>(includeInactive))
            {
                // Compares the short type name without its namespace, so same-named classes from
                // different namespaces all match.
                if (component.GetType().Name == typeName)
                {
                    result.Add(component);
                }
            }
            return result;
        }
    }
}
