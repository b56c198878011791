// A stand-in for the Unity engine: the members that src/ calls, and the engine's own part that the
// start and the tests drive (frames, keys, circle colliders, prefabs, scenes). Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector2(float x, float y);

    // Only the turn about z, in degrees from 0 up to 360.
    public struct Quaternion
    {
        public float z;
        public static readonly Quaternion identity;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = (z % 360 + 360) % 360 };
    }

    public static class Mathf
    {
        public const float PI = MathF.PI, Deg2Rad = PI / 180;
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float DeltaAngle(float current, float target) => Quaternion.Euler(0, 0, target - current + 180).z - 180;
    }

    public static class Random
    {
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time { public static float deltaTime; }

    public enum KeyCode { Space, UpArrow, DownArrow }

    public static class Input
    {
        // Engine part: the keys pressed in the next frame.
        public static readonly HashSet<KeyCode> pressed = new();
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Screen { public static int width = 1920, height = 1080; }

    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, radius = original.radius, transform = { position = position, rotation = rotation, parent = parent } };
            copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
            copy.components.ForEach(c => c.gameObject = copy);
            return copy;
        }

        /// <summary>
        /// Removes the object from the scene at once; Unity destroys it only after the current
        /// Update loop. Passing a lone component does nothing here, while Unity destroys that
        /// component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component { internal bool started; }

    public class Transform : Component
    {
        public Vector2 position;
        public Quaternion rotation;
        public Transform parent;
        public void Rotate(float x, float y, float z) => rotation = Quaternion.Euler(0, 0, rotation.z + z);
    }

    public class RectTransform : Transform { public Vector2 sizeDelta; }

    public class GameObject : Object
    {
        public string name, tag;
        // Engine part: its circle collider.
        public float radius;
        public readonly Transform transform = new();
        internal readonly List<Component> components = new();

        // A prefab stays out of the scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            if (!prefab)
            {
                Engine.scene.Add(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Any tag string is accepted and no match gives null; Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.Find(o => o.tag == tag);
    }

    public record Collision2D(GameObject gameObject);

    public static class Engine
    {
        public static readonly List<GameObject> scene = new();

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var behaviours = scene.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            behaviours.ForEach(b => Call(b, "Update"));
            var objects = scene.ToList();
            foreach (var a in objects)
            {
                foreach (var b in objects.Where(b => b != a && Math.Pow(a.transform.position.x - b.transform.position.x, 2)
                    + Math.Pow(a.transform.position.y - b.transform.position.y, 2) < Math.Pow(a.radius + b.radius, 2)))
                {
                    // Calls OnCollisionEnter2D on every frame two circles overlap, with no
                    // Rigidbody2D needed; Unity calls it only when contact begins.
                    a.components.OfType<MonoBehaviour>().ToList().ForEach(m => Call(m, "OnCollisionEnter2D", new Collision2D(b)));
                }
            }
            Input.pressed.Clear();
        }

        private static void Call(MonoBehaviour b, string method, params object[] args) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        // Engine part: each scene's builder, for its scene file.
        public static readonly Dictionary<string, Action> scenes = new();
        private static Scene active;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name)
        {
            Engine.scene.Clear();
            active = new Scene(name);
            // Builds the scene at once; Unity finishes LoadScene in the next frame.
            scenes[name]();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
