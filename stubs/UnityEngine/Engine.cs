// Stand-in for the Unity engine: the host's runner. It keeps the objects of the scene, delivers
// the messages the scripts answer (found by name, the most derived declaration), runs the frames
// with their invokes and coroutines, carries out destruction and replaces scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private class Pending
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public IEnumerator routine;
            public double due;
            public int dueFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loading;
        internal static double now;
        internal static int sceneToLoad = -1;
        private static int frame;
        private static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Pending> routines = new List<Pending>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The host's part: keeps an object and its children out of the scene, to be copied.
        public static void KeepAsPrefab(GameObject prefab)
        {
            prefab.inScene = false;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                KeepAsPrefab(child.gameObject);
        }

        // Lets the game run for a span of time, frame by frame.
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime)
                Step(deltaTime);
        }

        // One frame: Start, touches, FixedUpdate, trigger contacts, Update, invokes and
        // coroutines, LateUpdate, then destruction and a pending scene load.
        public static void Step(float deltaTime = 0.02f)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Live())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                Collider2D hit = Physics2D.Raycast(Input.touches[0].position, Vector3.forward).collider;
                if (hit != null)
                    SendToActive(hit.gameObject, "OnMouseDown", null);
            }
            // FixedUpdate and the trigger check run once per frame with the frame's deltaTime,
            // whereas Unity runs FixedUpdate zero or more times per frame on its fixed time step,
            // with Time.deltaTime then giving that step.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            RunCalls();
            Broadcast("LateUpdate");
            EndFrame();
        }

        private static List<MonoBehaviour> Live()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started && b.isActiveAndEnabled)
                    Send(b, message, null);
        }

        private static void RunCalls()
        {
            foreach (Pending call in invokes.ToArray())
                if (!Object.IsAlive(call.owner))
                    invokes.Remove(call);
                else if (now >= call.due - 1e-6)
                {
                    invokes.Remove(call);
                    Call(call.owner, call.method, null);
                }
            foreach (Pending call in routines.ToArray())
                if (routines.Contains(call) && frame >= call.dueFrame && now >= call.due - 1e-6 && !Advance(call))
                    routines.Remove(call);
        }

        private static void EndFrame()
        {
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
                if (now >= d.Value - 1e-6)
                {
                    destroys.Remove(d);
                    DestroyNow(d.Key);
                }
            Input.Clear();
            if (sceneToLoad >= 0)
                OpenScene();
        }

        private static void OpenScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null)
                    DestroyNow(go);
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            Physics2D.Clear();
            Action build = SceneManager.Open(index);
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null && go.activeSelf)
                    Propagate(go, true);
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        // Awake (the first time) and OnEnable, or OnDisable, for an object and its active children.
        internal static void Propagate(GameObject go, bool enable)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.enabled && Object.IsAlive(b))
                {
                    if (enable)
                        Enable(b);
                    else
                        Disable(b);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Propagate(child.gameObject, enable);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            Send(b, "OnEnable", null);
        }

        // Its coroutines stop with it.
        private static void Disable(MonoBehaviour b)
        {
            routines.RemoveAll(r => r.owner == b);
            Send(b, "OnDisable", null);
        }

        internal static void SendToActive(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.isActiveAndEnabled)
                    Send(b, message, arg);
        }

        internal static void Send(MonoBehaviour target, string message, object arg)
        {
            MethodInfo m = Find(target.GetType(), message, arg == null ? 0 : 1);
            if (m == null && arg != null)
                m = Find(target.GetType(), message, 0);
            if (m != null)
                Call(target, m, m.GetParameters().Length == 0 ? null : new[] { arg });
        }

        private static MethodInfo Find(Type type, string name, int argumentCount)
        {
            var key = (type, name, argumentCount);
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argumentCount);
                methods[key] = found;
            }
            return found;
        }

        private static void Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            // An exception thrown by a script's method leaves Step at once and skips the rest of
            // the frame, whereas Unity logs it and goes on with the frame.
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float time)
        {
            MethodInfo m = Find(owner.GetType(), methodName, 0);
            // A name that no method answers throws here, whereas Unity only logs an error and goes
            // on.
            if (m == null)
                throw new MissingMethodException(owner.GetType().Name, methodName);
            invokes.Add(new Pending { owner = owner, method = m, due = now + time });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var call = new Pending { owner = owner, routine = routine };
            if (Advance(call))
                routines.Add(call);
            return new Coroutine();
        }

        // Runs a coroutine to its next yield: WaitForSeconds counts in game time, anything else
        // waits for the next frame.
        private static bool Advance(Pending call)
        {
            if (!call.routine.MoveNext())
                return false;
            // Any other yielded value, a Coroutine from StartCoroutine among them, waits just one
            // frame, whereas Unity waits for a yielded coroutine to finish.
            var wait = call.routine.Current as WaitForSeconds;
            call.due = now + (wait == null ? 0f : wait.seconds);
            call.dueFrame = frame + 1;
            return true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, now + delay));
        }

        private static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
                return;
            var go = obj as GameObject;
            var component = obj as Component;
            if (go != null)
            {
                if (go.inScene && go.activeInHierarchy)
                    Propagate(go, false);
                if (go.transform.parentTransform != null)
                    go.transform.parentTransform.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (component != null)
            {
                if (component is MonoBehaviour b && b.isActiveAndEnabled)
                    Disable(b);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
                obj.destroyed = true;
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
                c.destroyed = true;
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var copies = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = Copy(original, null, copies, pairs);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> pair in pairs)
                Object.CopyFields(pair.Key, pair.Value, copies);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            if (copy.activeSelf && !loading)
                Propagate(copy, true);
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.active = source.active;
            copies[source] = copy;
            foreach (Component c in source.components)
            {
                Component to = copy.transform;
                if (c != source.transform || c.GetType() != typeof(Transform))
                {
                    to = (Component)Activator.CreateInstance(c.GetType());
                    if (to is Transform t)
                        copy.ReplaceTransform(t);
                    else
                        copy.Attach(to);
                }
                copies[c] = to;
                pairs.Add(new KeyValuePair<Component, Component>(c, to));
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, copies, pairs);
            return copy;
        }
    }
}
