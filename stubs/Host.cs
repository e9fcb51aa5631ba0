// Stand-in for the Unity engine's player loop: not part of the engine's API, but the host's side of
// the stand-in. It runs one frame at a time, moves rigid bodies, reports contacts, sends messages,
// resumes coroutines, makes prefabs, holds keys down and empties the scene between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float resume)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        /// <summary>An object outside the scene: it gets no messages and no search finds it.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static void Key(KeyCode key, bool down)
        {
            if (down)
                Input.held.Add(key);
            else
                Input.held.Remove(key);
        }

        public static void Clear()
        {
            scene.Clear();
            doomed.Clear();
            waiting.Clear();
            touching.Clear();
            Input.held.Clear();
            Time.time = Time.deltaTime = 0;
        }

        /// <summary>
        /// Start for scripts new since the last frame, FixedUpdate, physics, Update, coroutines whose
        /// wait has passed, then what Destroy marked.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> scripts = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            scripts.ForEach(script => Call(script, "FixedUpdate", null));
            Step(deltaTime);
            scripts.ForEach(script => Call(script, "Update", null));
            foreach (var wait in waiting.Where(w => w.resume <= Time.time).ToList())
            {
                waiting.Remove(wait);
                if (!wait.owner.destroyed)
                    Resume(wait.owner, wait.routine);
            }
            doomed.ForEach(Remove);
            doomed.Clear();
        }

        private static void Remove(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else if (obj is GameObject gob && !gob.destroyed)
            {
                gob.transform.children.ToList().ForEach(child => Remove(child.gameObject));
                gob.transform.Attach(null);
                scene.Remove(gob);
                gob.destroyed = true;
                gob.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// Non-kinematic bodies move by their velocity, fall when they use gravity and slow by their
        /// drag; then each pair of overlapping objects with colliders, one of them moving, is told of
        /// its contact. There is no contact response.
        /// </summary>
        private static void Step(float deltaTime)
        {
            foreach (Rigidbody body in scene.SelectMany(g => g.components.OfType<Rigidbody>()).Where(r => !r.isKinematic).ToList())
            {
                if (body.useGravity)
                    body.velocity.y -= 9.81f * deltaTime;
                body.velocity *= Math.Max(0f, 1f - body.drag * deltaTime);
                body.transform.position += body.velocity * deltaTime;
            }
            var solids = scene.Select(g => (gob: g, colliders: g.components.OfType<Collider>().ToList(), moves: g.rigidbody != null && !g.rigidbody.isKinematic)).Where(s => s.colliders.Count > 0).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            for (int intFirst = 0; intFirst < solids.Count; intFirst++)
            {
                for (int intSecond = intFirst + 1; intSecond < solids.Count; intSecond++)
                {
                    var a = solids[intFirst];
                    var b = solids[intSecond];
                    if (!(a.moves || b.moves) || !a.colliders.Any(ca => b.colliders.Any(cb => ca.Overlaps(cb.transform.position, cb.half, cb.radius))))
                        continue;
                    string strMessage = touching.Contains((a.gob, b.gob)) ? "OnCollisionStay" : "OnCollisionEnter";
                    now.Add((a.gob, b.gob));
                    Send(a.gob, strMessage, new Collision(b.gob));
                    Send(b.gob, strMessage, new Collision(a.gob));
                }
            }
            touching = now;
        }

        /// <summary>To every script on the object with a method of that name.</summary>
        internal static void Send(GameObject gob, string methodName, object value)
        {
            foreach (MonoBehaviour script in gob.components.OfType<MonoBehaviour>().ToList())
                Call(script, methodName, value);
        }

        /// <summary>The method may take the value or nothing; what it throws is printed, as in the engine.</summary>
        internal static void Call(Component component, string methodName, object value)
        {
            if (!(component is MonoBehaviour))
                return;
            (Type, string) key = (component.GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            try
            {
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>Runs the coroutine to its next yield; a WaitForSeconds holds it back that long.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    waiting.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
