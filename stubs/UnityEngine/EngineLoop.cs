// Stand-in only, no Unity counterpart: the engine host's part. Registers scenes, runs frames (Start, physics, Update,
// coroutines, deferred destroys and scene loads), takes the host's input and, for tests, resets the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        private const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(Object target, float at)> destroys = new List<(Object, float)>();
        private static readonly List<Action> nextFrame = new List<Action>();
        private static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static int? pendingScene;

        internal static bool quitRequested;

        public static int frameCount { get; private set; }
        public static bool QuitRequested => quitRequested;

        /// <summary>Adds a scene in build order; build creates its objects as the scene file would hold them.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add((name, build));
        }

        /// <summary>Takes an object out of the scene, to be used as a prefab.</summary>
        public static GameObject MakePrefab(GameObject gameObject)
        {
            gameObject.transform.Detach();
            return gameObject;
        }

        public static void SetAxis(string axisName, float value)
        {
            Input.axes[axisName] = value;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void Touch(Vector2 screenPosition)
        {
            Input.touches.Add(new Touch { position = screenPosition, phase = TouchPhase.Began });
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++)
                RunFrame();
        }

        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / Time.unscaledDeltaTime));
        }

        public static void RunFrame()
        {
            frameCount++;
            Time.realtimeSinceStartup += Time.unscaledDeltaTime;
            Time.time += Time.deltaTime;

            // As in Unity, a script starts on the first frame its object is active.
            foreach (var behaviour in Behaviours().Where(b => !b.started && b.enabled).ToList())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    // Only Start, Update and the 2D trigger and collision messages are ever sent
                    // here, so Awake, OnEnable, OnDisable, FixedUpdate, LateUpdate and OnDestroy
                    // never run, though Unity calls them.
                    Send(behaviour, "Start");
                }
            }

            StepPhysics();

            foreach (var behaviour in Behaviours().Where(b => b.started && b.enabled).ToList())
                if (behaviour && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, "Update");

            foreach (var coroutine in coroutines.ToList())
                if (coroutine.waitFrame < frameCount && Time.realtimeSinceStartup + 1e-5f >= coroutine.resumeAt && (coroutine.realtime || Time.time + 1e-5f >= coroutine.resumeAt))
                    Step(coroutine);
            coroutines.RemoveAll(c => c.stopped);

            var actions = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var action in actions)
                Guard(action);

            foreach (var entry in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(entry);
                DestroyNow(entry.target);
            }

            Input.keysDown.Clear();
            Input.touches.Clear();

            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                foreach (var root in roots.Where(r => !r.keptOnLoad).ToList())
                    DestroyNow(root);
                contacts.Clear();
                SceneManager.active = new Scene(scenes[index].name, index);
                scenes[index].build();
            }
        }

        /// <summary>Empties the world and every stand-in's state, for tests; keepSaved starts anew on what PlayerPrefs wrote.</summary>
        public static void Reset(bool keepSaved = false)
        {
            foreach (var root in roots.ToList())
                DestroyNow(root);
            coroutines.Clear();
            destroys.Clear();
            nextFrame.Clear();
            contacts.Clear();
            scenes.Clear();
            pendingScene = null;
            quitRequested = false;
            Time.timeScale = 1f;
            Input.axes.Clear();
            Input.keysDown.Clear();
            Input.touches.Clear();
            PlayerPrefs.Clear(keepSaved);
            Resources.Clear();
            SceneManager.active = new Scene();
            AppodealAds.Unity.Api.Appodeal.Reset();
            ChartboostSDK.Chartboost.Reset();
            UnityEngine.Purchasing.IAPButton.approveNext = false;
        }

        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            else
                pendingScene = index;
        }

        internal static void LoadScene(int index)
        {
            // An index outside the registered scenes is not checked and throws at the end of the
            // frame, where Unity logs an error instead.
            pendingScene = index;
        }

        internal static void AddRoot(GameObject gameObject)
        {
            roots.Add(gameObject);
        }

        internal static void RemoveRoot(GameObject gameObject)
        {
            roots.Remove(gameObject);
        }

        internal static void OnNextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            destroys.Add((target, Time.time + delay));
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return roots.ToList().SelectMany(r => Tree(r, true));
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return roots.ToList().SelectMany(r => Tree(r, false));
        }

        internal static List<Collider2D> ActiveColliders()
        {
            return ActiveObjects().SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static IEnumerable<GameObject> Tree(GameObject gameObject, bool activeOnly)
        {
            if ((activeOnly && !gameObject.activeSelf) || gameObject.destroyed)
                return Enumerable.Empty<GameObject>();
            return new[] { gameObject }.Concat(gameObject.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject, activeOnly)));
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return ActiveObjects().SelectMany(g => g.components).OfType<MonoBehaviour>();
        }

        private static void Step(Coroutine coroutine)
        {
            // On an inactive owner the coroutine ends quietly, even on its first step, while Unity
            // refuses to start it and logs an error.
            if (coroutine.stopped || !coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy)
            {
                coroutine.stopped = true;
                return;
            }
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.stopped = true;
                    return;
                }
            }
            catch (Exception exception)
            {
                coroutine.stopped = true;
                Debug.LogError(exception);
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.waitFrame = frameCount;
            coroutine.realtime = wait is WaitForSecondsRealtime;
            coroutine.resumeAt = wait is WaitForSeconds scaled ? Time.time + scaled.seconds
                : wait is WaitForSecondsRealtime real ? Time.realtimeSinceStartup + real.seconds : 0f;
        }

        private static void StepPhysics()
        {
            // Bodies move once per frame by velocity times deltaTime, with no gravity, drag or
            // fixed step, and overlapping colliders are only reported, never pushed apart, unlike
            // Unity's 2D physics.
            foreach (var body in ActiveObjects().Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

            var colliders = ActiveColliders();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((HasBody(a) || HasBody(b)) && a.Overlaps(b))
                        touching.Add((a, b));
                }

            // Only Enter and Exit are sent, whereas Unity also sends a Stay message for each step
            // in which a pair keeps touching.
            foreach (var pair in touching.Where(p => !contacts.Contains(p)).ToList())
                Contact(pair, "Enter");
            foreach (var pair in contacts.Where(p => !touching.Contains(p)).ToList())
                Contact(pair, "Exit");
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        private static bool HasBody(Collider2D collider)
        {
            return collider.GetComponentInParent<Rigidbody2D>() != null;
        }

        private static void Contact((Collider2D a, Collider2D b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self)
                    continue;
                object argument = trigger ? other : new Collision2D { collider = other };
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Send(behaviour, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", argument);
            }
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, Methods | BindingFlags.DeclaredOnly);
                if (method == null)
                    continue;
                Guard(() =>
                {
                    object result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : arguments);
                    if (result is IEnumerator routine)
                        behaviour.StartCoroutine(routine);
                });
                return;
            }
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                Debug.LogError(exception is TargetInvocationException { InnerException: { } inner } ? inner : exception);
            }
        }

        private static void DestroyNow(Object target)
        {
            if (target is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                    DestroyNow(child.gameObject);
                foreach (var component in gameObject.components)
                    component.destroyed = true;
                gameObject.transform.Detach();
                gameObject.destroyed = true;
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }
    }
}
