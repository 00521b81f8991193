using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Builds a screen as its scene would hold it: the component on an inactive object, each empty field that
    /// a scene wires given a child object (with the component the field asks for, wired the same way a few
    /// levels down), lists given a few children (52 for sprites: a card deck), then the object activated.
    /// </summary>
    public static class SceneBuilder
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// The children a component looks up by path when it wakes, as its prefab holds them: "Path/Child" or
        /// "Path/Child:Type" (the component the code reads there).
        /// </summary>
        public static readonly Dictionary<Type, string[]> Prefabs = new Dictionary<Type, string[]>();

        /// <summary>The components and children of plain GameObject fields (by field name), as their prefabs hold them.</summary>
        public static readonly Dictionary<string, string[]> FieldPrefabs = new Dictionary<string, string[]>();

        /// <summary>How many items a list field holds in its scene, where the code needs an exact count (by field name).</summary>
        public static readonly Dictionary<string, int> ListCounts = new Dictionary<string, int>();

        static void AddPrefabChildren(GameObject go, Type type, int listCount, int depth, HashSet<Type> building)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                if (Prefabs.TryGetValue(t, out var paths)) AddPaths(go, paths, listCount, depth, building);
            }
        }

        static void AddPaths(GameObject go, string[] paths, int listCount, int depth, HashSet<Type> building)
        {
            {
                foreach (var spec in paths)
                {
                    var parts = spec.Split(':');
                    var node = go.transform;
                    foreach (var name in parts[0].Split('/').Where(n => n != "."))
                    {
                        var next = node.Find(name);
                        if (next == null)
                        {
                            var child = new GameObject(name);
                            child.transform.SetParent(node, false);
                            next = child.transform;
                        }
                        node = next;
                    }
                    if (parts.Length < 2) continue;
                    var componentType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(x => x.Name == parts[1] && typeof(Component).IsAssignableFrom(x))).First(x => x != null);
                    if (node.gameObject.GetComponent(componentType) != null) continue;
                    var active = node.gameObject.activeSelf;
                    node.gameObject.SetActive(false);
                    var component = node.gameObject.AddComponent(componentType);
                    AddPrefabChildren(node.gameObject, componentType, listCount, depth, building);
                    if (depth > 0) Wire(component, listCount, depth - 1, new HashSet<Type>(building) { componentType });
                    node.gameObject.SetActive(active);
                }
            }
        }

        public static T Build<T>(string name = null, int listCount = 6, Transform parent = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name);
            go.SetActive(false);
            if (parent != null) go.transform.SetParent(parent);
            var component = go.AddComponent<T>();
            AddPrefabChildren(go, typeof(T), listCount, 4, new HashSet<Type> { typeof(T) });
            Wire(component, listCount, 4, new HashSet<Type> { typeof(T) });
            go.SetActive(true);
            return component;
        }

        public static void Wire(Component target, int listCount, int depth, HashSet<Type> building)
        {
            for (var t = target.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    var current = f.GetValue(target);
                    if (current != null && !(current is ICollection c && c.Count == 0)) continue;
                    var value = Make(f.FieldType, f.Name, target.transform, listCount, depth, building);
                    if (value != null) f.SetValue(target, value);
                }
            }
        }

        static object Make(Type type, string name, Transform parent, int listCount, int depth, HashSet<Type> building)
        {
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                if (!Buildable(element, building)) return null;
                var count = ListCounts.TryGetValue(name, out var exact) ? exact : typeof(Sprite).IsAssignableFrom(element) ? 52 : listCount;
                var items = Enumerable.Range(0, count).Select(i => Make(element, name + i, parent, listCount, depth, building)).ToList();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, count);
                    for (int i = 0; i < count; i++) array.SetValue(items[i], i);
                    return array;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in items) list.Add(item);
                return list;
            }
            if (!Buildable(type, building)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var existing = parent.Find(name);
                if (existing != null)
                {
                    if (type == typeof(GameObject)) return existing.gameObject;
                    return existing.GetComponent(type) ?? existing.gameObject.AddComponent(type);
                }
                var child = new GameObject(name);
                child.SetActive(false);
                child.transform.SetParent(parent, false);
                if (type == typeof(GameObject) && FieldPrefabs.TryGetValue(name.TrimEnd("0123456789".ToCharArray()), out var fieldPaths)) AddPaths(child, fieldPaths, listCount, depth, building);
                object result = child;
                if (type == typeof(Transform) || type == typeof(RectTransform)) result = child.transform;
                else if (type != typeof(GameObject))
                {
                    var component = child.AddComponent(type);
                    if (component is UnityEngine.UI.InputField field)
                    {
                        // Unity's input field comes with its placeholder and text.
                        field.placeholder = Make(typeof(UnityEngine.UI.Text), "Placeholder", child.transform, 0, 0, building) as UnityEngine.UI.Text;
                        field.textComponent = Make(typeof(UnityEngine.UI.Text), "Text", child.transform, 0, 0, building) as UnityEngine.UI.Text;
                    }
                    AddPrefabChildren(child, type, listCount, depth, building);
                    if (depth > 0) Wire(component, listCount, depth - 1, new HashSet<Type>(building) { type });
                    result = component;
                }
                child.SetActive(true);
                return result;
            }
            return Activator.CreateInstance(type, true);
        }

        /// <summary>Scene objects and assets; not another screen's manager (a singleton) nor one being built.</summary>
        static bool Buildable(Type type, HashSet<Type> building)
        {
            if (type.IsAbstract || building.Contains(type)) return false;
            if (type == typeof(GameObject) || type == typeof(Transform) || type == typeof(RectTransform)) return true;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || typeof(DraleTiaPlugin.Hubs.BaseHub).IsAssignableFrom(type)) return false;
            for (var t = type; t != null; t = t.BaseType)
                if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(BSingleton<>) || t.GetGenericTypeDefinition() == typeof(BDontDestroySingleton<>))) return false;
            return type.GetConstructors(Fields).Any(c => c.GetParameters().Length == 0);
        }
    }
}
