// Stand-in for Unity's player loop: frames, lifecycle messages, coroutines, Time, scenes (SceneManager, Application) and waits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // The part of the player that the host drives: scenes in build order, frames and scene loads.
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static bool building;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static int pendingScene = -1;
        internal static AsyncOperation pendingAsync;
        internal static int activeScene = -1;

        public static IEnumerable<GameObject> AllObjects
        {
            get { return Objects.Where(go => !go.destroyed); }
        }

        public static string ActiveSceneName
        {
            get { return activeScene < 0 ? "" : scenes[activeScene].Key; }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                throw new ArgumentException("Scene '" + name + "' is not in the build.");
            return index;
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count)
                throw new ArgumentException("Scene " + index + " is not in the build.");
            pendingScene = index;
        }

        // Destroys everything, kept objects too, and resets the clock: a fresh start for a new run.
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
                DestroyNow(go);
            Objects.Clear();
            destroys.Clear();
            touching.Clear();
            pendingScene = -1;
            pendingAsync = null;
            activeScene = -1;
            Time.Reset();
        }

        // Loads a scene at once, as the player does at launch.
        public static void Load(string name)
        {
            Load(SceneIndex(name));
        }

        public static void Load(int index)
        {
            pendingScene = -1;
            pendingAsync = null;
            foreach (GameObject go in Objects.Where(o => o.transform.parent == null && !o.keptOnLoad).ToArray())
                DestroyNow(go);
            activeScene = index;
            int first = Objects.Count;
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            List<GameObject> made = Objects.Skip(first).ToList();
            foreach (GameObject go in made)
                go.asleep = false;
            foreach (GameObject go in made)
                WakeObject(go);
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Step();
        }

        public static void Step()
        {
            // Every Step lengthens the frame by the fixed FrameTime of 0.02 seconds times
            // timeScale, whereas in Unity deltaTime follows the real length of each rendered
            // frame.
            Time.Advance();
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.awake && !b.started && b.isActiveAndEnabled).ToArray())
            {
                if (!b.isActiveAndEnabled)
                    continue;
                b.started = true;
                Call(b, "Start", null);
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once per Step here, while Unity calls it zero or more
                // times a frame so that it keeps pace with fixedDeltaTime.
                Each("FixedUpdate");
                MoveBodies();
            }
            Triggers();
            foreach (Behaviour b in Live<Behaviour>().Where(b => b.isActiveAndEnabled).ToArray())
                if (b.isActiveAndEnabled)
                    b.OnEngineFrame();
            Each("Update");
            foreach (MonoBehaviour b in Live<MonoBehaviour>().ToArray())
                RunInvokesAndCoroutines(b);
            Each("LateUpdate");
            foreach (var pending in destroys.Where(d => d.Value <= Time.time).ToArray())
            {
                destroys.Remove(pending);
                if (pending.Key)
                    DestroyNow(pending.Key);
            }
            Input.EndFrame();
            if (pendingAsync != null && pendingAsync.allowSceneActivation)
            {
                AsyncOperation op = pendingAsync;
                Load(op.sceneIndex);
                op.isDone = true;
            }
            else if (pendingScene >= 0)
                Load(pendingScene);
        }

        static IEnumerable<T> Live<T>() where T : Component
        {
            return Objects.ToArray().Where(go => !go.destroyed && !go.asleep).SelectMany(go => go.components.OfType<T>()).Where(c => !c.destroyed);
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Live<MonoBehaviour>().Where(b => b.started).ToArray())
                if (b.isActiveAndEnabled && !b.destroyed)
                    Call(b, message, null);
        }

        static void RunInvokesAndCoroutines(MonoBehaviour b)
        {
            foreach (var invoke in b.invokes.Where(i => i.Value <= Time.time).ToArray())
            {
                b.invokes.Remove(invoke);
                if (!b.destroyed)
                    Call(b, invoke.Key, null);
            }
            foreach (Coroutine coroutine in b.coroutines.ToArray())
            {
                if (b.destroyed || !b.gameObject.activeInHierarchy)
                    break;
                if (!coroutine.done && coroutine.frame < Time.frameCount && coroutine.Ready())
                    Advance(coroutine);
            }
            b.coroutines.RemoveAll(c => c.done);
        }

        // Runs a coroutine up to its next yield.
        internal static void Advance(Coroutine coroutine)
        {
            coroutine.frame = Time.frameCount;
            while (coroutine.stack.Count > 0)
            {
                IEnumerator top = coroutine.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!more)
                {
                    coroutine.stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.stack.Push(nested);
                    continue;
                }
                coroutine.Wait(current);
                return;
            }
            coroutine.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                if (component is MonoBehaviour mb && mb.awake && mb.enabled && mb.gameObject.activeInHierarchy)
                    Call(mb, "OnDisable", null);
                Discard(component);
                return;
            }
            if (go.activeInHierarchy && !go.asleep)
                ActivationChanged(go, false);
            Discard(go);
            if (go.transform.parent != null)
                go.transform.SetParent(null, false);
        }

        static void Discard(GameObject go)
        {
            foreach (Transform child in go.transform)
                Discard(child.gameObject);
            foreach (Component c in go.components.ToArray())
                Discard(c);
            go.destroyed = true;
            Objects.Remove(go);
        }

        static void Discard(Component component)
        {
            if (component is MonoBehaviour mb)
            {
                if (mb.awake)
                    Call(mb, "OnDestroy", null);
                mb.StopAllCoroutines();
                mb.invokes.Clear();
            }
            component.destroyed = true;
            component.gameObject.components.Remove(component);
        }

        // Runs Awake and OnEnable for what Instantiate has copied.
        internal static void Awaken(GameObject root)
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                t.gameObject.asleep = false;
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                WakeObject(t.gameObject);
        }

        static void WakeObject(GameObject go)
        {
            if (!go.destroyed && go.activeInHierarchy)
                foreach (Component c in go.components.ToArray())
                    Wake(c);
        }

        internal static void Wake(Component component)
        {
            if (!(component is Behaviour b) || b.awake || b.destroyed)
                return;
            b.awake = true;
            if (b is MonoBehaviour)
            {
                Call(b, "Awake", null);
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnEnable", null);
            }
        }

        // Awake/OnEnable or OnDisable for an object and its children whose active state in the hierarchy changed.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active)
            {
                foreach (Transform t in go.GetComponentsInChildren<Transform>(false))
                    foreach (Component c in t.gameObject.components.ToArray())
                    {
                        if (!(c is MonoBehaviour mb))
                            continue;
                        if (!mb.awake)
                            Wake(mb);
                        else if (mb.enabled)
                            Call(mb, "OnEnable", null);
                    }
                return;
            }
            var inactive = new List<GameObject>();
            CollectOnce(go, inactive);
            foreach (GameObject g in inactive)
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (mb.awake && mb.enabled)
                        Call(mb, "OnDisable", null);
                    mb.StopAllCoroutines();
                }
        }

        static void CollectOnce(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    CollectOnce(child.gameObject, list);
        }

        // Calls a method by name, private ones too; returns false when the object has none.
        internal static bool Call(Component target, string name, object arg)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method == null)
                return false;
            try
            {
                // The value the method returns is dropped, so an IEnumerator Start runs none of
                // its body here, whereas Unity runs such a Start as a coroutine.
                Invoke(target, method, arg);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            return true;
        }

        internal static object Invoke(Component target, string name, object arg)
        {
            MethodInfo method = Method(target.GetType(), name);
            if (method == null)
                throw new MissingMethodException(target.GetType().Name, name);
            return Invoke(target, method, arg);
        }

        static object Invoke(Component target, MethodInfo method, object arg)
        {
            object[] args = method.GetParameters().Length == 0 ? new object[0] : new[] { arg };
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[key] = found;
            }
            return found;
        }

        /// <summary>
        /// Only velocity moves a body, minus the frozen axes, with no gravity, drag or collision
        /// response of the kind Unity's physics applies.
        /// </summary>
        static void MoveBodies()
        {
            foreach (Rigidbody body in Live<Rigidbody>().Where(r => r.gameObject.activeInHierarchy && !r.isKinematic).ToArray())
            {
                Vector3 step = body.velocity * Time.deltaTime;
                RigidbodyConstraints c = body.constraints;
                if ((c & RigidbodyConstraints.FreezePositionX) != 0) step.x = 0;
                if ((c & RigidbodyConstraints.FreezePositionY) != 0) step.y = 0;
                if ((c & RigidbodyConstraints.FreezePositionZ) != 0) step.z = 0;
                body.transform.position += step;
            }
        }

        // Enter, Stay and Exit for each pair of overlapping colliders of which one is a trigger.
        static void Triggers()
        {
            // Overlap is judged by bounds alone and neither collider needs a Rigidbody, whereas
            // Unity tests the actual shapes and sends trigger messages only when at least one
            // collider of the pair has a Rigidbody.
            Collider[] colliders = Live<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject)
                        continue;
                    if (a.attachedRigidbody != null && a.attachedRigidbody == b.attachedRigidbody)
                        continue;
                    if (a.bounds.Intersects(b.bounds))
                        now.Add(Tuple.Create(a, b));
                }
            HashSet<Tuple<Collider, Collider>> before = touching;
            touching = now;
            foreach (var pair in now)
                SendTrigger(pair, before.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in before)
                if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2))
                    SendTrigger(pair, "OnTriggerExit");
        }

        static bool Alive(Collider c)
        {
            return c && c.enabled && c.gameObject.activeInHierarchy;
        }

        static void SendTrigger(Tuple<Collider, Collider> pair, string message)
        {
            SendTo(pair.Item1, pair.Item2, message);
            SendTo(pair.Item2, pair.Item1, message);
        }

        static void SendTo(Collider self, Collider other, string message)
        {
            var receivers = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
                receivers.Add(body.gameObject);
            foreach (GameObject go in receivers)
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!mb.destroyed && other && go.activeInHierarchy)
                        Call(mb, message, other);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// The engine never reads this value, so changing it does not change how often FixedUpdate
        /// runs, unlike in Unity.
        /// </summary>
        public static float fixedDeltaTime = Engine.FrameTime;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }

        /// <summary>
        /// Counts only the unscaled time of the Steps run so far, 0.02 seconds each, instead of
        /// wall-clock time as in Unity, so a WaitForSecondsRealtime ends after a set number of
        /// Steps.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameTime;
            deltaTime = Engine.FrameTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = unscaledTime = 0;
            frameCount = 0;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int frame;
        Func<bool> ready = () => true;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        internal bool Ready()
        {
            return ready();
        }

        internal void Wait(object instruction)
        {
            if (instruction is WaitForSeconds seconds)
            {
                float until = Time.time + seconds.seconds;
                ready = () => Time.time >= until;
            }
            else if (instruction is WaitForSecondsRealtime real)
            {
                float until = Time.realtimeSinceStartup + real.waitTime;
                ready = () => Time.realtimeSinceStartup >= until;
            }
            else if (instruction is AsyncOperation op)
                ready = () => op.isDone;
            else if (instruction is Coroutine other)
                ready = () => other.done;
            else
                ready = () => true;
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }

        /// <summary>
        /// Stays at 0.9 from the request until the scene is built, then reads 1, without the
        /// gradual rise that Unity's background loading reports.
        /// </summary>
        public float progress
        {
            get { return isDone ? 1f : 0.9f; }
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return Engine.activeScene; }
        }

        public static string loadedLevelName
        {
            get { return Engine.ActiveSceneName; }
        }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        /// <summary>
        /// The scene is built all at once at the end of the first Step that finds
        /// allowSceneActivation true, whereas Unity loads it in the background over several frames.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(int index)
        {
            Engine.pendingAsync = new AsyncOperation { sceneIndex = index };
            return Engine.pendingAsync;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return LoadLevelAsync(Engine.SceneIndex(name));
        }

        /// <summary>
        /// Only writes the URL to the console, whereas Unity hands it to the platform's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveSceneName, buildIndex = Engine.activeScene };
        }

        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(Engine.SceneIndex(sceneName));
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
        }
    }
}
