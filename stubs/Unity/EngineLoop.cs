// Stand-in for the Unity engine's player loop: the host's side of the engine stand-in. It sets serialized
// fields as a scene load does, wakes the scene's scripts, runs frames and coroutines, and unloads the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly List<Coroutine> Running = new List<Coroutine>();
        private static readonly HashSet<MonoBehaviour> Awoken = new HashSet<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> Started = new HashSet<MonoBehaviour>();
        private static int _frame;
        private static double _time;

        /// <summary>Sets a serialized field, as the scene file does before Awake.</summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            typeof(T).GetField(field, Members).SetValue(component, value);
            return component;
        }

        /// <summary>Awake on each new script, then OnEnable on each, as a scene load does.</summary>
        public static void Load()
        {
            var woken = Behaviours().Where(Awoken.Add).ToList();
            woken.ForEach(b => Call(b, "Awake"));
            woken.ForEach(b => Call(b, "OnEnable"));
        }

        /// <summary>One frame: Start where not yet run, Update, then the coroutines whose wait is over.</summary>
        public static void Frame()
        {
            _frame++;
            Time.deltaTime = 1f / 60;
            _time += Time.deltaTime;
            var behaviours = Behaviours();
            foreach (var b in behaviours.Where(Started.Add))
                if (Call(b, "Start") is IEnumerator routine)
                    b.StartCoroutine(routine);
            foreach (var b in behaviours)
                Call(b, "Update");
            foreach (var c in Running.ToList())
                if (!c.done && !c.owner.destroyed && c.frame < _frame && Ready(c))
                    Step(c);
            Running.RemoveAll(c => c.done || c.owner.destroyed);
            if (Running.Count > 0)
                Thread.Sleep(1); // a request out is waited on in real time
        }

        /// <summary>Runs frames until no coroutine has run for a second of game time.</summary>
        public static void RunUntilIdle()
        {
            for (int quiet = 0; quiet < 60; quiet = Running.Count == 0 ? quiet + 1 : 0)
                Frame();
        }

        /// <summary>OnDisable and OnDestroy on every script, then the scene is gone.</summary>
        public static void Unload()
        {
            var all = Behaviours();
            all.ForEach(b => Call(b, "OnDisable"));
            all.ForEach(b => Call(b, "OnDestroy"));
            foreach (var g in GameObject.scene)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            GameObject.scene.Clear();
            Running.Clear();
            Awoken.Clear();
            Started.Clear();
            SceneManager.LoadedScene = null;
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            Step(c);
            if (!c.done)
                Running.Add(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                c.done = true;
            }
            if (c.done)
                return;
            c.wait = c.routine.Current;
            c.frame = _frame;
            var seconds = c.wait as WaitForSeconds;
            if (seconds != null)
                c.resumeAt = _time + seconds.seconds - 1e-6;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForSeconds) return _time >= c.resumeAt;
            if (c.wait is WWW) return ((WWW)c.wait).isDone;
            if (c.wait is Coroutine) return ((Coroutine)c.wait).done;
            return true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return GameObject.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>Calls a message such as Update; an exception is printed and the loop goes on, as in Unity.</summary>
        private static object Call(MonoBehaviour b, string message)
        {
            var method = b.GetType().GetMethod(message, Members, Type.EmptyTypes);
            try
            {
                return method == null ? null : method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return null;
            }
        }
    }
}
