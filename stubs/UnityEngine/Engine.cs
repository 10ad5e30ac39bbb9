// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: the frame loop
// that the example program and the tests drive (Engine.Frame, Input.Hold and Input.Release), with
// the messages, coroutines, input, time and 2D triggers and collisions that the scripts in src/ use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>One frame and one fixed step: 50 frames a second.</summary>
        public const float Step = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static int frames;

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Empties the scene, so that a new one can be built.</summary>
        public static void Clear()
        {
            objects.Clear();
            awoken.Clear();
            started.Clear();
            coroutines.Clear();
            touching.Clear();
            frames = 0;
            Time.time = 0;
            Time.deltaTime = Step;
            Input.Clear();
            Application.quitting = false;
        }

        /// <summary>Awake, once, for every script on an active object: the scene's load.</summary>
        public static void Load()
        {
            foreach (var script in Scripts())
                if (script.gameObject.activeInHierarchy && awoken.Add(script))
                    Call(script, "Awake");
        }

        /// <summary>Awake for scripts on newly active objects, then Start for newly enabled ones, then
        /// FixedUpdate, triggers and collisions, Update and the coroutines whose wait is over.</summary>
        public static void Frame()
        {
            Load();
            var scripts = Scripts();
            foreach (var script in scripts)
                if (Live(script) && awoken.Contains(script) && started.Add(script))
                    Call(script, "Start");
            foreach (var script in scripts)
                if (Live(script) && started.Contains(script))
                    Call(script, "FixedUpdate");
            Physics();
            foreach (var script in scripts)
                if (Live(script) && started.Contains(script))
                    Call(script, "Update");
            foreach (var coroutine in coroutines.ToList())
                if (Time.time >= coroutine.resumeAt && coroutines.Remove(coroutine))
                    Run(coroutine.owner, coroutine.routine);
            Time.time = ++frames * Step;
            Input.EndFrame();
        }

        private static List<MonoBehaviour> Scripts() => objects.ToList().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        private static bool Live(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        /// <summary>Calls a script's method by name, public or not, and starts it as a coroutine when
        /// it returns IEnumerator. An exception is logged and the game goes on, as in the engine.</summary>
        internal static void Call(MonoBehaviour script, string methodName, params object[] args)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || method.GetParameters().Length != args.Length)
                return;
            try
            {
                if (method.Invoke(script, args) is IEnumerator routine)
                    script.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    coroutines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : Step)));
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

        /// <summary>Deactivating an object ends the coroutines of its scripts.</summary>
        internal static void EndCoroutines() => coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);

        internal static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (var child in gameObject.transform.children.ToList())
                Remove(child.gameObject);
        }

        /// <summary>Box colliders of active objects: a pair that starts or stops overlapping sends
        /// OnTriggerEnter2D/Exit2D when either is a trigger, else OnCollisionEnter2D/Exit2D.</summary>
        private static void Physics()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(touching))
                Touch(a, b, "Enter2D");
            foreach (var (a, b) in touching.Except(now))
                Touch(a, b, "Exit2D");
            touching = now;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) < (a.size.x + b.size.x) / 2 && Math.Abs(pa.y - pb.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Touch(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                if (self.gameObject.activeInHierarchy)
                    foreach (var script in self.GetComponents<MonoBehaviour>())
                        Call(script, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : (object)new Collision2D());
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.Step;

        public static float time { get; internal set; }
    }

    public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space, F, Return, Escape }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool anyKey => held.Count > 0;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>True only in the frame in which the key went down.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>-1, 0 or 1 from the held keys, with no smoothing.</summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);

        private static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) =>
            (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);

        public static void Hold(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        internal static void EndFrame() => down.Clear();

        internal static void Clear()
        {
            held.Clear();
            down.Clear();
        }
    }

    public static class Application
    {
        /// <summary>Set by Quit, for whoever drives the frames.</summary>
        public static bool quitting { get; internal set; }

        public static void Quit() => quitting = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

// Declared so that the scripts' `using UnityEngine.UI;` resolves; they use none of its types.
namespace UnityEngine.UI { }
