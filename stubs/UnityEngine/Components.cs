// Stand-in for the Unity engine's components and assets: Animator (with host-made controllers whose
// state follows the "Open" bool and which send animation events), Camera, Physics (floor only),
// Rigidbody, Renderer, ParticleSystem, AudioSource, and the Sprite, Material and AudioClip assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { public Sprite() { } public Sprite(string name) { this.name = name; } }
    public class Material : Object { public Material() { } public Material(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip() { } public AudioClip(string name) { this.name = name; } }

    /// <summary>A host asset: the "Open"/"Closed" states and the clip events (a method name after a delay from enable).</summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        public bool unscaledTime = true;
        public RuntimeAnimatorController() { }
        public RuntimeAnimatorController(string name) { this.name = name; }
        public RuntimeAnimatorController Event(float delay, string method) { events.Add(new KeyValuePair<float, string>(delay, method)); return this; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        internal static readonly List<Animator> all = new List<Animator>();
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        public RuntimeAnimatorController runtimeAnimatorController;
        string state = "Closed";
        bool lastOpen, wasLive;
        float sinceEnable;
        int nextEvent;

        public Animator() { all.Add(this); }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                names[h] = name;
                return h;
            }
        }
        public void SetBool(int id, bool value) { bools[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out var v) && v; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        /// <summary>
        /// Always false here, whereas Unity's Animator reports true while a transition between
        /// states runs.
        /// </summary>
        public bool IsInTransition(int layer) { return false; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { state = state }; }

        internal void Tick()
        {
            if (destroyed) { all.Remove(this); return; }
            bool live = isActiveAndEnabled && runtimeAnimatorController != null;
            if (!live) { wasLive = false; return; }
            bool open = GetBool(StringToHash("Open"));
            if (!wasLive) { wasLive = true; sinceEnable = 0; nextEvent = 0; lastOpen = open; }
            else { state = lastOpen ? "Open" : "Closed"; lastOpen = open; }
            sinceEnable += runtimeAnimatorController.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            var events = runtimeAnimatorController.events;
            while (nextEvent < events.Count && events[nextEvent].Key <= sinceEnable && isActiveAndEnabled)
            {
                var method = events[nextEvent++].Value;
                foreach (var c in gameObject.GetComponents<MonoBehaviour>()) Host.Send(c, method);
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main
        {
            get
            {
                var go = GameObject.FindGameObjectWithTag("MainCamera");
                return go ? go.GetComponent<Camera>() : null;
            }
        }
        Vector3 Local(Vector3 screen, float depth)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = (float)Screen.width / Screen.height;
            float x = 2f * screen.x / Screen.width - 1f, y = 2f * screen.y / Screen.height - 1f;
            return new Vector3(x * tan * aspect * depth, y * tan * depth, depth);
        }
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(transform.position, transform.rotation * Local(pos, 1f)); }
        public Vector3 ScreenToWorldPoint(Vector3 pos) { return transform.position + transform.rotation * Local(pos, pos.z); }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        /// <summary>Only the court floor, the plane y = 0, can be hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            hit = new RaycastHit();
            // Only the plane y = 0 is tested and layerMask is ignored, so a downward ray from
            // above hits it within maxDistance and nothing else, whereas Unity tests colliders on
            // the masked layers.
            if (ray.direction.y >= 0 || ray.origin.y < 0) return false;
            float t = -ray.origin.y / ray.direction.y;
            if (t > maxDistance) return false;
            hit.point = ray.GetPoint(t);
            hit.distance = t;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity, angularVelocity;
        public Rigidbody() { Host.bodies.Add(this); }
        internal void Step(float dt)
        {
            // Only gravity and velocity move the body here: there is no drag or collision, and
            // angularVelocity never turns it, whereas Unity's physics applies all three.
            if (destroyed || isKinematic || !gameObject.activeInHierarchy) return;
            if (useGravity) velocity += Physics.gravity * dt;
            transform.position += velocity * dt;
        }
    }

    public class Renderer : Component { public Material material; }
    public class MeshRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public int playCount;
        public void Play() { isPlaying = true; playCount++; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>Records what it plays; there is no audio device.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public readonly List<string> played = new List<string>();
        public bool isPlaying { get; private set; }
        public void Play() { if (clip != null) { played.Add(clip.name); isPlaying = true; } }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only the clip's name is recorded and no sound is produced, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip c) { if (c != null) played.Add(c.name); }
    }
}
