// Stand-in for the Unity engine: sound, animation, camera, rendering, UI text and navigation components.
// They keep what they are told so a run can read it; nothing is heard, drawn or walked.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true here until Stop is called, unlike Unity, where it turns false once
        /// a clip that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Triggers pile up here and are never consumed, unlike Unity's.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public bool isStopped;
        public float speed = 3.5f;
        public float angularSpeed = 120f;

        public bool SetDestination(Vector3 target)
        {
            if (!enabled)
                return false;
            destination = target;
            return true;
        }

        public void Stop() => isStopped = true;
    }
}
