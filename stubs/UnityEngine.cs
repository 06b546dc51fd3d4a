// Stand-in for the Unity engine, which is not here: only the UnityEngine members that
// GridManager.cs and the example call. Drawing a line prints it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => -1 * a;
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
        public override string ToString() => $"({x + 0f}, {y + 0f}, {z + 0f})"; // + 0f prints -0 as 0
    }

    public struct Color
    {
        /// <summary>
        /// There is no alpha channel here, unlike Unity's Color.
        /// </summary>
        public float r, g, b;
        public static Color blue => new Color { b = 1 };
        public override string ToString() => $"RGB({r}, {g}, {b})";
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color) => Console.WriteLine($"line {start} {end} {color}");
    }

    public class Object
    {
        internal static readonly List<Component> live = new List<Component>();

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        /// <summary>
        /// Returns every matching component in the order added; Unity returns only active objects
        /// and guarantees no order.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type) => live.Where(type.IsInstanceOfType).ToArray();

        public static GameObject Instantiate(GameObject original)
        {
            // The clone keeps the original's name, where Unity appends (Clone).
            GameObject copy = new GameObject(original.name);
            copy.transform.position = original.transform.position;
            foreach (Component component in original.components.Skip(1))
                copy.Add((Component)component.MemberwiseClone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            live.Add(component);
            return component;
        }

        /// <summary>
        /// A method that no component has is silently skipped here; Unity by default logs an error
        /// when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent { get; private set; }
        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class MonoBehaviour : Component { }

    public class TextMesh : Component
    {
        public string text;
    }
}
