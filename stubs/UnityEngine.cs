// Stand-in for the Unity engine (UnityEngine), which doesn't run here and isn't rebuilt: only the
// members the game's scripts call, plain and without rendering or sound. Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using N = System.Numerics;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        /// <summary>
        /// magnitude and Dot are internal here but public in Unity, so the game's scripts can't
        /// call them.
        /// </summary>
        internal float magnitude => MathF.Sqrt(Dot(this, this));

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        // Equal within 1e-5, as in the engine.
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 vecWay = target - current;
            float fltWay = vecWay.magnitude;
            return fltWay <= maxDistanceDelta ? target : current + vecWay / fltWay * maxDistanceDelta;
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    /// <summary>Euler angles in degrees, applied Z, then X, then Y, as in the engine.</summary>
    public struct Quaternion
    {
        private const float Degree = MathF.PI / 180f;
        private N.Quaternion value;

        private Quaternion(N.Quaternion value) { this.value = value; }

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
        internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(value));

        public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Degree, x * Degree, z * Degree));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 vecForward = this * Vector3.forward, vecUp = this * Vector3.up, vecRight = this * new Vector3(1, 0, 0);
                return new Vector3(Angle(MathF.Asin(Math.Clamp(-vecForward.y, -1f, 1f))), Angle(MathF.Atan2(vecForward.x, vecForward.z)), Angle(MathF.Atan2(vecRight.y, vecUp.y)));
            }
        }

        private static float Angle(float fltRadians) => (fltRadians / Degree % 360f + 360f) % 360f;

        public static Quaternion LookRotation(Vector3 forward)
        {
            float fltLength = forward.magnitude;
            return fltLength == 0 ? identity : Euler(-MathF.Asin(forward.y / fltLength) / Degree, MathF.Atan2(forward.x, forward.z) / Degree, 0);
        }

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0f, 1f)));
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.value * b.value);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            N.Vector3 vecTurned = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.value);
            return new Vector3(vecTurned.X, vecTurned.Y, vecTurned.Z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color black => new Color(0, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max) => min + random.Next(0x1000001) / (float)0x1000000 * (max - min);

        /// <summary>max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum KeyCode { Comma, Period }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// This clears the held keys for good, so GetKey stays false until Host.Key presses them
        /// again; in Unity the reset lasts one frame, and a key still held reads as down after it.
        /// </summary>
        public static void ResetInputAxes() => held.Clear();
    }

    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null, as in the engine.
        private static bool Gone(Object obj) => (object)obj == null || obj.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones a GameObject, its components and children into the scene, then wakes them.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            List<MonoBehaviour> made = new List<MonoBehaviour>();
            // Only a GameObject can be cloned here, since the cast throws for anything else;
            // Unity's Instantiate also takes a component and returns its copy on a cloned object.
            GameObject gobClone = ((GameObject)original).Clone(original.name + "(Clone)", made);
            gobClone.transform.position = position;
            gobClone.transform.rotation = rotation;
            made.ForEach(script => Host.Call(script, "Awake", null));
            return gobClone;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.doomed.Add(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly bool pbooInScene;
        public int layer;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool booInScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            pbooInScene = booInScene;
            if (booInScene)
                Host.scene.Add(this);
        }

        public Transform transform { get; }
        public Rigidbody rigidbody => Get<Rigidbody>();
        public Renderer renderer => Get<Renderer>();
        public ParticleEmitter particleEmitter => Get<ParticleEmitter>();
        internal T Get<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        /// <summary>A script added to an object in the scene gets Awake at once.</summary>
        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            if (pbooInScene)
                Host.Call(component, "Awake", null);
            return component;
        }

        public Component AddComponent(string className) => AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));

        /// <summary>
        /// This matches the whole name only; Unity reads a name with '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.scene.FirstOrDefault(g => g.name == name);

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject gob = new GameObject(type.ToString());
            ((Renderer)gob.AddComponent(typeof(Renderer))).material = new Material();
            gob.AddComponent(type == PrimitiveType.Sphere ? typeof(SphereCollider) : typeof(BoxCollider));
            return gob;
        }

        internal GameObject Clone(string strName, List<MonoBehaviour> made)
        {
            GameObject gob = new GameObject(strName) { layer = layer };
            gob.transform.CopyLocal(transform);
            foreach (Component component in components)
            {
                Component copy = component.Copy();
                copy.gameObject = gob;
                gob.components.Add(copy);
                if (copy is MonoBehaviour script)
                    made.Add(script);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Clone(child.gameObject.name, made).transform.Attach(gob.transform);
            return gob;
        }
    }

    public enum PrimitiveType { Sphere, Cube }

    public enum SendMessageOptions { DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public ParticleEmitter particleEmitter => gameObject.particleEmitter;
        public Animation animation => gameObject.Get<Animation>();
        public Light light => gameObject.Get<Light>();

        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Host.Send(gameObject, methodName, value);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine_Auto(IEnumerator routine) => Host.Resume(this, routine);
        public static void print(object message) => Console.WriteLine(message);
    }

    /// <summary>Position and rotation are kept local to the parent; the parent's scale is not applied.</summary>
    public sealed class Transform : Component
    {
        private Transform ptrnParent;
        private Quaternion pquaLocal = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => ptrnParent == null ? localPosition : ptrnParent.position + ptrnParent.rotation * localPosition;
            set => localPosition = ptrnParent == null ? value : ptrnParent.rotation.inverse * (value - ptrnParent.position);
        }

        public Quaternion rotation
        {
            get => ptrnParent == null ? pquaLocal : ptrnParent.rotation * pquaLocal;
            set => pquaLocal = ptrnParent == null ? value : ptrnParent.rotation.inverse * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>The world position and rotation stay as they were.</summary>
        public Transform parent
        {
            get => ptrnParent;
            set
            {
                Vector3 vecPosition = position;
                Quaternion quaRotation = rotation;
                Attach(value);
                position = vecPosition;
                rotation = quaRotation;
            }
        }

        internal void Attach(Transform trnParent)
        {
            ptrnParent?.children.Remove(this);
            ptrnParent = trnParent;
            trnParent?.children.Add(this);
        }

        internal void CopyLocal(Transform other)
        {
            localPosition = other.localPosition;
            pquaLocal = other.pquaLocal;
            localScale = other.localScale;
        }

        /// <summary>Moves along the transform's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        /// <summary>
        /// angularDrag starts at 0 and nothing reads it; Unity starts it at 0.05.
        /// </summary>
        public float drag, angularDrag;
    }

    /// <summary>Shapes are taken from the transform's position and scale, boxes aligned to the axes.</summary>
    public class Collider : Component
    {
        internal virtual Vector3 half => Vector3.zero;
        internal virtual float radius => 0;

        /// <summary>Both shapes are boxes of half sizes grown by a radius: a sphere is a box of size 0.</summary>
        internal bool Overlaps(Vector3 center, Vector3 halfSize, float fltRadius)
        {
            Vector3 vecAway = transform.position - center, vecHalf = half + halfSize;
            Vector3 vecGap = new Vector3(Math.Max(Math.Abs(vecAway.x) - vecHalf.x, 0), Math.Max(Math.Abs(vecAway.y) - vecHalf.y, 0), Math.Max(Math.Abs(vecAway.z) - vecHalf.z, 0));
            return vecGap.magnitude <= radius + fltRadius;
        }

        /// <summary>The distance along the unit direction to the shape, negative for none or from inside.</summary>
        internal virtual float Ray(Vector3 origin, Vector3 direction) => -1;
    }

    public class SphereCollider : Collider
    {
        internal override float radius => Math.Max(transform.localScale.x, Math.Max(transform.localScale.y, transform.localScale.z)) / 2;

        internal override float Ray(Vector3 origin, Vector3 direction)
        {
            Vector3 vecFrom = origin - transform.position;
            float fltAlong = Vector3.Dot(vecFrom, direction);
            float fltSquare = fltAlong * fltAlong - Vector3.Dot(vecFrom, vecFrom) + radius * radius;
            return fltSquare < 0 ? -1 : -fltAlong - MathF.Sqrt(fltSquare);
        }
    }

    public class BoxCollider : Collider
    {
        internal override Vector3 half => transform.localScale * 0.5f;

        internal override float Ray(Vector3 origin, Vector3 direction)
        {
            Vector3 vecFrom = origin - transform.position;
            float[] from = { vecFrom.x, vecFrom.y, vecFrom.z }, way = { direction.x, direction.y, direction.z }, size = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            float fltNear = float.NegativeInfinity, fltFar = float.PositiveInfinity;
            for (int intAxis = 0; intAxis < 3; intAxis++)
            {
                if (way[intAxis] == 0)
                {
                    if (Math.Abs(from[intAxis]) > size[intAxis])
                        return -1;
                    continue;
                }
                float fltIn = (-size[intAxis] - from[intAxis]) / way[intAxis], fltOut = (size[intAxis] - from[intAxis]) / way[intAxis];
                fltNear = Math.Max(fltNear, Math.Min(fltIn, fltOut));
                fltFar = Math.Min(fltFar, Math.Max(fltIn, fltOut));
            }
            return fltNear <= fltFar ? fltNear : -1;
        }
    }

    /// <summary>Moves where it is told, without collisions.</summary>
    public class CharacterController : Component
    {
        public void Move(Vector3 motion) => transform.position += motion;
    }

    public class Collision
    {
        internal Collision(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public float distance;
    }

    /// <summary>Layer 2, the engine's Ignore Raycast layer, is skipped by Raycast and OverlapSphere.</summary>
    public static class Physics
    {
        private static IEnumerable<Collider> Colliders => Host.scene.Where(g => g.layer != 2).SelectMany(g => g.components.OfType<Collider>());

        /// <summary>The nearest collider ahead of the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 vecWay = direction / direction.magnitude;
            foreach (Collider collider in Colliders)
            {
                float fltDistance = collider.Ray(origin, vecWay);
                if (fltDistance >= 0 && fltDistance < hitInfo.distance)
                    hitInfo.distance = fltDistance;
            }
            return hitInfo.distance < float.PositiveInfinity;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders.Where(c => c.Overlaps(position, Vector3.zero, radius)).ToArray();
    }

    public class AudioSource : Component
    {
        private float pfltVolume = 1;
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, maxDistance = 500, dopplerLevel = 1;
        /// <summary>
        /// This defaults to Linear, the enum's only value, while Unity's AudioSource defaults to
        /// Logarithmic.
        /// </summary>
        public AudioRolloffMode rolloffMode;

        public bool isPlaying { get; private set; }

        public float volume
        {
            get => pfltVolume;
            set => pfltVolume = Math.Clamp(value, 0f, 1f);
        }

        /// <summary>
        /// isPlaying stays true until Stop, even with no clip; in Unity it turns false when a clip
        /// that doesn't loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public enum AudioRolloffMode { Linear }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];
        public bool useWorldSpace;

        /// <summary>
        /// SetWidth and SetColors drop their values, while Unity applies them to the line.
        /// </summary>
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
        public void SetVertexCount(int count) => System.Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
        public float maxSize;
    }

    public enum LightShadows { None, Hard, Soft }

    public class Light : Behaviour
    {
        public float intensity;
        public LightShadows shadows;
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor;
    }

    public class Terrain : Behaviour { }

    public class AnimationClip : Object
    {
        public float length;
    }

    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public enum PlayMode { StopAll }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
        public AnimationClip GetClip(string name) => clips.TryGetValue(name, out AnimationClip clip) ? clip : null;

        /// <summary>
        /// Both overloads do nothing here, while Unity plays the named clip.
        /// </summary>
        public void Play(string animation) { }
        public void Play(string animation, PlayMode mode) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Resources
    {
        /// <summary>The file of that path, any extension, under Resources/ beside the program; null if none.</summary>
        public static Object Load(string path)
        {
            string strFolder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string strFile = Directory.Exists(strFolder) ? Directory.GetFiles(strFolder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (strFile == null)
                return null;
            // Any file that isn't .wav becomes an empty Texture, while Unity returns the asset
            // type the file was imported as.
            Object asset = Path.GetExtension(strFile) == ".wav" ? new AudioClip() : new Texture();
            asset.name = Path.GetFileNameWithoutExtension(strFile);
            return asset;
        }
    }
}
