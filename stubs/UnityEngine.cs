// Stand-in for the Unity engine: the members that src/ calls, and the player's part: objects, input for a frame,
// scene builders and the frame loop. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    }

    public struct Color32
    {
        Color color;

        public Color32(byte r, byte g, byte b, byte a) => color = new Color(r / 255f, g / 255f, b / 255f, a / 255f);

        public static implicit operator Color(Color32 c) => c.color;
    }

    public static class Random
    {
        static System.Random random = new();

        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// NextDouble is below 1, so here max is never returned, whereas Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public enum KeyCode
    {
        Space
    }

    public static class Input
    {
        public static float horizontal;
        public static bool space;

        /// <summary>
        /// This ignores the axis name and gives the raw -1, 0 or 1 set from key presses for one
        /// frame, whereas Unity's GetAxis smooths keyboard input over time.
        /// </summary>
        public static float GetAxis(string axis) => horizontal;

        /// <summary>
        /// Every key asked for reads the space flag; the key argument is ignored.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => space;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new();

        public static int GetInt(string key) => values.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteKey(string key) => values.Remove(key);
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        public string name, tag;
        public Transform transform = new();
        public List<Component> components = new();
        internal bool destroyed;

        public GameObject(string name) => this.name = name;

        public T AddComponent<T>(T component = null) where T : Component, new()
        {
            components.Add(component ??= new T());
            component.gameObject = this;
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => SceneManager.objects.Find(o => o.name == name);

        internal void Send(string message, params object[] args) => components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Send(message, args));
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponents<T>() => gameObject.components.OfType<T>().ToArray();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AudioSource : Component
    {
        public bool played;

        public void Play() => played = true;
    }

    public class CircleCollider2D : Component
    {
        public float radius;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool started;

        internal void Send(string message, params object[] args) => GetType().GetMethod(message, All)?.Invoke(this, args);

        public void Invoke(string method, float time) => SceneManager.Call(this, time, 0, () => Send(method));

        public void InvokeRepeating(string method, float time, float repeatRate) => SceneManager.Call(this, time, repeatRate, () => Send(method));

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) SceneManager.Call(this, (routine.Current as WaitForSeconds)?.seconds ?? 0, 0, () => StartCoroutine(routine));
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy keeps the original's name, where Unity adds "(Clone)"; the tests find balls
            // and shots by these names.
            var copy = new GameObject(original.name);
            copy.transform.position = position;
            var copies = original.components.ToDictionary(c => c, c => c.Copy());
            foreach (var component in copies.Values)
            {
                copy.AddComponent(component);
                // A field that referred to one of the original's components refers to the copy's.
                foreach (var field in component.GetType().GetFields(All))
                {
                    if (field.GetValue(component) is Component own && copies.ContainsKey(own)) field.SetValue(component, copies[own]);
                }
            }
            SceneManager.objects.Add(copy);
            return copy;
        }

        public static void Destroy(GameObject gameObject) => gameObject.destroyed = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> builders = new();
        public static List<GameObject> objects = new();
        public static string current;
        static string next;
        static int frame;
        static List<(MonoBehaviour owner, int due, int every, Action run)> calls = new();
        static HashSet<(CircleCollider2D, CircleCollider2D)> touching = new();

        public static void LoadScene(string name) => next = name;

        internal static void Call(MonoBehaviour owner, float time, float repeatRate, Action run) => calls.Add((owner, frame + (int)Math.Round(time * 60), (int)Math.Round(repeatRate * 60), run));

        // One frame, 1/60 s of game time.
        public static void Frame()
        {
            if (next != null)
            {
                objects.Clear();
                calls.Clear();
                current = next;
                next = null;
                builders[current]();
            }

            var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            var fresh = behaviours.Where(b => !b.started).ToList();
            fresh.ForEach(b => b.Send("Awake"));
            fresh.ForEach(b => b.started = true);
            fresh.ForEach(b => b.Send("Start"));

            // Circles that begin to overlap; the newer one's object hears of it first.
            var bodies = objects.Select(o => o.GetComponent<CircleCollider2D>()).Where(c => c != null).ToList();
            // Any two overlapping circles collide here with no Rigidbody2D, which Unity needs on
            // at least one of them.
            var now = bodies.SelectMany((b, j) => bodies.Take(j).Select(a => (a, b))).Where(p => float.Hypot(p.a.transform.position.x
                - p.b.transform.position.x, p.a.transform.position.y - p.b.transform.position.y) < p.a.radius + p.b.radius).ToHashSet();
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)))
            {
                b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            }
            touching = now;

            behaviours.ForEach(b => b.Send("Update"));

            // Calls whose time has come; one added now runs on the next frame at the earliest.
            foreach (var call in calls.Where(c => c.due <= frame).ToList())
            {
                calls.Remove(call);
                if (call.every > 0) calls.Add((call.owner, call.due + call.every, call.every, call.run));
                call.run();
            }

            frame++;
            objects.RemoveAll(o => o.destroyed);
            calls.RemoveAll(c => c.owner.gameObject.destroyed);
            Input.horizontal = 0;
            Input.space = false;
        }
    }
}
