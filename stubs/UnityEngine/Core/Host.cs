// Part of the engine stand-in: the host's side of the engine. It loads scenes built in code, runs frames
// (Start, FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate, end-of-frame destroys) and passes
// focus and quit on. Time moves only by Step, never by the clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static List<GameObject> loadedObjects;
        static readonly List<Object> destroyAtEndOfFrame = new List<Object>();
        static readonly List<(Object obj, float due)> destroyLater = new List<(Object, float)>();
        static string pendingScene;
        static readonly List<AsyncOperation> pendingSceneOperations = new List<AsyncOperation>();

        internal static event Action<float> PhysicsStep;
        internal static event Action BeforeUpdate;
        internal static event Action Resetting;

        /// <summary>Runs the action once, before the next frame's updates.</summary>
        internal static void NextFrame(Action action)
        {
            Action once = null;
            once = () =>
            {
                BeforeUpdate -= once;
                action();
            };
            BeforeUpdate += once;
        }

        /// <summary>Builds the named scene's objects; SceneManager.LoadScene hands names here.</summary>
        public static Action<string> SceneBuilder { get; set; }
        /// <summary>Exceptions thrown by the game's messages, logged as the engine logs them.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static bool Loading => loadedObjects != null;

        public static string DataPath
        {
            get => Application.persistentDataPath;
            set { Application.persistentDataPath = value; PlayerPrefs.Reload(); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogException(e);
        }

        internal static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed && !o.IsAsset).ToList();

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.IsAsset) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            loadedObjects?.Add(go);
        }

        /// <summary>Marks a GameObject as an asset (a prefab): it never wakes or updates; Instantiate makes live clones.</summary>
        public static GameObject MakeAsset(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        // A live behaviour gets Awake once, then OnEnable whenever it becomes enabled and active.
        static void Wake(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (!b.awoken)
            {
                b.awoken = true;
                if (mb != null) Messages.Send(mb, "Awake");
            }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                if (mb != null) Messages.Send(mb, "OnEnable");
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            if (b is MonoBehaviour mb) Messages.Send(mb, "OnDisable");
        }

        static bool Wakeable(GameObject go) => !Loading && !go.IsAsset && !go.destroyed;

        internal static void ComponentAdded(Component c)
        {
            if (c is Behaviour b && Wakeable(c.gameObject) && c.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void BehaviourEnabledChanged(Behaviour b, bool enabled)
        {
            if (!Wakeable(b.gameObject)) return;
            if (enabled) Wake(b);
            else Sleep(b);
        }

        internal static void HierarchyActivationChanged(GameObject go, bool live)
        {
            if (!Wakeable(go)) return;
            WakeTree(go.transform, live);
        }

        static void WakeTree(Transform t, bool live)
        {
            var go = t.gameObject;
            if ((live && !go.activeInHierarchy) || go.destroyed) return;
            foreach (var c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed) continue;
                if (live) Wake(b);
                else
                {
                    Sleep(b);
                    if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in t) WakeTree(child, live);
        }

        internal static void Wake(GameObject root)
        {
            if (Wakeable(root) && root.activeInHierarchy) WakeTree(root.transform, true);
        }

        /// <summary>
        /// Loads a scene as the engine does: the objects of the last scene go (but those kept by
        /// DontDestroyOnLoad), build makes every object and sets its fields, then each active object gets
        /// Awake and OnEnable in the order build made them.
        /// </summary>
        public static void LoadScene(string name, Action build)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.keptOnLoad && !o.isAsset).ToList())
                DestroyNow(go);
            SceneManager.SetActive(name);
            loadedObjects = new List<GameObject>();
            List<GameObject> made;
            try { build(); }
            finally { made = loadedObjects; loadedObjects = null; }
            foreach (var go in made)
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is Behaviour b && !b.destroyed && go.activeInHierarchy) Wake(b);
            }
        }

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            pendingScene = name;
            if (operation != null) pendingSceneOperations.Add(operation);
        }

        /// <summary>Runs one frame of dt seconds of unscaled time.</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            foreach (var mb in LiveBehaviours().ToList())
            {
                if (mb.isActiveAndEnabled && !mb.started)
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                float delta = Time.deltaTime;
                Time.fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                PhysicsStep?.Invoke(Time.fixedDeltaTime);
                RunCoroutines(false, true);
                Time.deltaTime = delta;
            }
            BeforeUpdate?.Invoke();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false, false);
            Broadcast("LateUpdate");
            Visibility();
            RunCoroutines(true, false);

            foreach (var d in destroyLater.Where(d => d.due <= Time.time).ToList())
            {
                destroyLater.Remove(d);
                DestroyNow(d.obj);
            }
            var ending = destroyAtEndOfFrame.ToList();
            destroyAtEndOfFrame.Clear();
            foreach (var o in ending) DestroyNow(o);
            objects.RemoveAll(o => o.destroyed);

            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name, () => SceneBuilder?.Invoke(name));
                foreach (var op in pendingSceneOperations.ToList()) op.SetDone();
                pendingSceneOperations.Clear();
            }
        }

        // A renderer becomes visible when it is shown and invisible when hidden: the camera sees the whole scene.
        static void Visibility()
        {
            foreach (var go in LiveObjects())
                foreach (var r in go.components.OfType<Renderer>().ToList())
                {
                    if (r.visible == (r.enabled && go.activeInHierarchy)) continue;
                    r.visible = !r.visible;
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Messages.Send(mb, r.visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
        }

        /// <summary>Runs frames of 1/60 s until seconds of unscaled time have passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)System.Math.Round(seconds * 60f); i < n; i++) Step(1f / 60f);
        }

        static void Broadcast(string message)
        {
            foreach (var mb in LiveBehaviours().ToList())
                if (mb.started && mb.isActiveAndEnabled) Messages.Send(mb, message);
        }

        static void RunInvokes()
        {
            foreach (var mb in LiveBehaviours().ToList())
            {
                foreach (var inv in mb.invocations.ToList())
                {
                    if (inv.due > Time.time || !mb.invocations.Contains(inv) || mb.destroyed) continue;
                    mb.invocations.Remove(inv);
                    Messages.Invoke(mb, inv.method, null);
                }
            }
        }

        static void RunCoroutines(bool endOfFrame, bool fixedStep)
        {
            foreach (var mb in LiveBehaviours().ToList())
                foreach (var co in mb.coroutines.ToList())
                    if (!co.done && !mb.destroyed && mb.gameObject.activeInHierarchy && co.Ready(endOfFrame, fixedStep))
                        co.Advance();
        }

        /// <summary>Sends OnApplicationFocus and OnApplicationPause to every live behaviour.</summary>
        public static void Focus(bool focus)
        {
            foreach (var mb in LiveBehaviours().ToList())
            {
                Messages.Send(mb, "OnApplicationPause", !focus);
                Messages.Send(mb, "OnApplicationFocus", focus);
            }
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour and writes PlayerPrefs.</summary>
        public static void Quit()
        {
            foreach (var mb in LiveBehaviours().ToList()) Messages.Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Forgets every object, timer and pending scene: a fresh start of the engine.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            objects.Clear();
            destroyAtEndOfFrame.Clear();
            destroyLater.Clear();
            pendingScene = null;
            pendingSceneOperations.Clear();
            Errors.Clear();
            Resetting?.Invoke();
            Time.Reset();
            SceneManager.SetActive("");
            PlayerPrefs.Reload();
        }

        internal static void DestroyAtEndOfFrame(Object obj)
        {
            if (!destroyAtEndOfFrame.Contains(obj)) destroyAtEndOfFrame.Add(obj);
        }

        internal static void DestroyLater(Object obj, float due) => destroyLater.Add((obj, due));

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    bool wakeable = Wakeable(go);
                    if (wakeable && go.activeInHierarchy) WakeTree(go.transform, false);
                    DestroyTree(go.transform, wakeable);
                    go.transform.parentTransform?.children.Remove(go.transform);
                    go.transform.parentTransform = null;
                    break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted.");
                    break;
                case Component c:
                    if (c is Behaviour b)
                    {
                        if (Wakeable(c.gameObject)) Sleep(b);
                        if (b.awoken && b is MonoBehaviour mb)
                        {
                            mb.StopAllCoroutines();
                            Messages.Send(mb, "OnDestroy");
                        }
                    }
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void DestroyTree(Transform t, bool wakeable)
        {
            foreach (Transform child in t) DestroyTree(child, wakeable);
            var go = t.gameObject;
            foreach (var c in go.components)
            {
                if (wakeable && c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    mb.StopAllCoroutines();
                    mb.invocations.Clear();
                    Messages.Send(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
        }
    }
}
