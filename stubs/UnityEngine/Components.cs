// Stand-in for the Unity engine, which is not on these machines and is not rebuilt: the components
// that the scripts in src/ use, keeping just the state that they set and read. Nothing is drawn or
// heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first Camera on an active object.</summary>
        public static Camera main => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        /// <summary>Playing from the start, as the engine's "play on awake" has it.</summary>
        public bool isPlaying { get; private set; } = true;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;

        public Color color = new Color(1, 1, 1);
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        public bool isTrigger;
    }

    public class Collision2D { }

    public class Collider : Component { }
}
