// Stand-in for Unity's player loop and scene loading: the host steps frames, registers scenes and presses keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<(int frame, float at, Action action)> Posts = new List<(int, float, Action)>();
        private static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static bool _loading, _inStep;
        private static string _pendingScene;
        private static int _frame;

        public static IReadOnlyList<GameObject> RootObjects => Roots;

        public static void RegisterScene(string name, Action build) => Scenes[name] = build;

        /// <summary>Runs the action on the main thread, in the first frame at least delay seconds of game time away.</summary>
        public static void Post(Action action, float delay = 0)
        {
            lock (Posts) Posts.Add((_frame + 1, Time.time + delay, action));
        }

        public static void Press(KeyCode key) => Pressed.Add(key);

        /// <summary>Sets a serialized field as the engine does when it loads a scene.</summary>
        public static void SetField(object target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Members);
                if (f == null) continue;
                f.SetValue(target, value);
                return;
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Step(float deltaTime)
        {
            _inStep = true;
            _frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Action> due;
            lock (Posts)
            {
                due = Posts.Where(p => p.frame <= _frame && p.at <= Time.time).Select(p => p.action).ToList();
                Posts.RemoveAll(p => p.frame <= _frame && p.at <= Time.time);
            }
            due.ForEach(Guard);
            foreach (var b in Behaviours.Where(b => !b.Started && Runs(b)).ToList())
            {
                b.Started = true;
                Send(b, "Start");
            }
            foreach (var b in Behaviours.Where(b => b.Started).ToList())
                if (Runs(b)) Send(b, "Update");
            foreach (var c in Coroutines.ToList())
                if (Coroutines.Contains(c) && c.ResumeAt <= Time.time && c.ResumeFrame <= _frame) Advance(c);
            Pressed.Clear();
            _inStep = false;
            if (_pendingScene != null) LoadScene(_pendingScene);
        }

        /// <summary>Destroys every object of the current scene, and the main-thread work queued for it, then builds the named scene.</summary>
        public static void LoadScene(string name)
        {
            _pendingScene = _inStep ? name : null;
            if (_inStep) return;
            foreach (var b in Behaviours.ToList())
            {
                if (Runs(b)) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            Behaviours.Clear();
            Coroutines.Clear();
            Roots.Clear();
            lock (Posts) Posts.Clear();
            _loading = true;
            // A name that was never registered throws KeyNotFoundException here, after the old
            // scene has already been torn down; Unity logs an error and keeps the current scene.
            Scenes[name]();
            _loading = false;
            Roots.ToList().ForEach(Activate);
        }

        private static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy && Behaviours.Contains(b);

        internal static void Activate(GameObject root)
        {
            if (!_loading && root.activeInHierarchy) ActiveChanged(root, true);
        }

        internal static void ActiveChanged(GameObject root, bool active)
        {
            if (_loading) return;
            foreach (var b in ActiveSubtree(root.transform).SelectMany(t => t.GetComponents<MonoBehaviour>()).ToList())
            {
                if (!active)
                {
                    Coroutines.RemoveAll(c => c.Owner == b);
                    if (b.Awoken && b.enabled) Send(b, "OnDisable");
                }
                else if (!b.Awoken) Wake(b);
                else if (b.enabled) Send(b, "OnEnable");
            }
        }

        private static IEnumerable<Transform> ActiveSubtree(Transform t) =>
            new[] { t }.Concat(t.Children.Where(c => c.gameObject.activeSelf).SelectMany(ActiveSubtree));

        internal static void Wake(MonoBehaviour b)
        {
            if (_loading) return;
            b.Awoken = true;
            Behaviours.Add(b);
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { Owner = owner, Routine = routine };
            Coroutines.Add(c);
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            var more = false;
            Guard(() => more = c.Routine.MoveNext());
            if (!more)
            {
                Coroutines.Remove(c);
                return;
            }
            c.ResumeFrame = _frame + 1;
            // Any yielded value other than WaitForSeconds, including a nested coroutine or
            // enumerator, resumes the routine on the next frame; Unity waits for a yielded
            // coroutine to finish.
            c.ResumeAt = c.Routine.Current is WaitForSeconds w ? Time.time + w.Seconds : 0;
        }

        /// <summary>Calls a Unity message on its most derived declaration, private or not.</summary>
        private static void Send(MonoBehaviour b, string message)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, Members, Type.EmptyTypes);
                if (m == null) continue;
                Guard(() => m.Invoke(b, null));
                return;
            }
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException { InnerException: { } inner } ? inner : e);
            }
        }

        internal static void CopySerializedFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            // Only Object and Object[] values are remapped to their clones. Lists and other
            // reference values are shared with the original rather than copied, and Object
            // references inside them are not remapped. Unity's Instantiate copies serialized lists
            // and classes.
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(Members).Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))))
                    f.SetValue(to, Remap(f.GetValue(from), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is not Object[] array) return value;
            var copy = (Object[])array.Clone();
            for (var i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
            return copy;
        }
    }
}
