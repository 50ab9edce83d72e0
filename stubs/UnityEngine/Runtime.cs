// Stand-in for the Unity engine: time, coroutines, input, settings, scene loading, and the host side
// (Host) that a program or test uses in the engine's place to lay out scenes, run frames and tap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Input
    {
        public static bool GetMouseButtonUp(int button) => button == 0 && Host.tapped;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and vanish when the process ends, unlike Unity, which saves
        /// them.
        /// </summary>
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Host.level;

        public static void LoadLevelAsync(string name) => Host.pending = Host.scenes.FindIndex(s => s.name == name);

        public static void LoadLevelAsync(int index) => Host.pending = index;
    }

    /// <summary>
    /// The engine's own part: scenes in build order, each laid out by code; frames of 0.02 s that run
    /// Start once, then Update, then the coroutines whose wait in scaled time is over; a level load takes
    /// effect at the end of the frame.
    /// </summary>
    public static class Host
    {
        public const float frame = 0.02f;
        public static readonly List<(string name, Action layout)> scenes = new List<(string name, Action layout)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        internal static int level, pending = -1;
        internal static bool tapped;
        private static double now;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double until;
            public bool stopped;
        }

        public static string scene => scenes[level].name;

        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            level = scenes.FindIndex(s => s.name == name);
            pending = -1;
            scenes[level].layout();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--)
                Frame();
        }

        public static void Tap()
        {
            tapped = true;
            Frame();
            tapped = false;
        }

        private static void Frame()
        {
            now += frame * Time.timeScale;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started && Live(b)))
                Call(b, "Update");
            foreach (var r in routines.ToList())
                if (!r.stopped && now >= r.until)
                    Step(r);
            if (pending >= 0)
                Load(scenes[pending].name);
        }

        private static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// A Start that returns IEnumerator is invoked here but its result is discarded, whereas
        /// Unity runs such a Start as a coroutine.
        /// </summary>
        private static void Call(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine r)
        {
            if (!r.body.MoveNext() || r.stopped)
                routines.Remove(r);
            else
                r.until = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        internal static void StopInactive()
        {
            foreach (var r in routines)
                r.stopped |= !r.owner.gameObject.activeInHierarchy;
            routines.RemoveAll(r => r.stopped);
        }
    }
}
