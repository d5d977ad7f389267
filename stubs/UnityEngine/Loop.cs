// Stand-in for the Unity player loop: the scene's object list, the frame order (Awake/Start,
// posted continuations, pointer events, FixedUpdate and physics, Update, Invoke and coroutines,
// animators, LateUpdate, end-of-frame destroy and scene load), message methods found by name, and
// the serializer's rules (non-null arrays and [Serializable] fields, Instantiate's field copy).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class World
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();

        internal static IEnumerable<GameObject> Objects() =>
            roots.ToList().SelectMany(r => r.transform.SelfAndDescendants()).Select(t => t.gameObject);

        internal static List<T> Components<T>() => Objects().SelectMany(g => g.m_components.OfType<T>()).ToList();
    }

    // Runs posted continuations (e.g. after `await Task.Delay`) inside the frame loop, as Unity's does.
    internal sealed class FrameContext : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback, object)> m_queue = new ConcurrentQueue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) => m_queue.Enqueue((d, state));

        internal void Run()
        {
            for (int n = m_queue.Count; n > 0 && m_queue.TryDequeue(out var work); n--)
            {
                Loop.Guard("continuation", () => work.Item1(work.Item2));
            }
        }

        internal void Clear() => m_queue.Clear();
    }

    internal static class Loop
    {
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly FrameContext context = new FrameContext();
        internal static readonly HashSet<GameObject> hovered = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly List<Object> s_toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static bool inFrame;

        internal static void Step()
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            inFrame = true;
            try
            {
                Time.time += Time.deltaTime;
                AwakeAndStart();
                context.Run();
                PointerEvents();
                // FixedUpdate and the physics step run exactly once per Step here, while Unity
                // runs them zero or more times per frame to keep a fixed timestep.
                Each("FixedUpdate");
                Physics.Step();
                Each("Update");
                foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
                {
                    invokes.Remove(due);
                    if (due.owner)
                    {
                        Call(due.owner, due.method, null, false);
                    }
                }
                // `yield return null` resumes on the frame after the one it was started in.
                foreach (var co in coroutines.Where(c => c.m_startTime < Time.time).ToList())
                {
                    if (!co.m_owner || !Resume(co))
                    {
                        coroutines.Remove(co);
                    }
                }
                foreach (var animator in World.Components<Animator>().Where(a => a.enabled))
                {
                    animator.Advance();
                }
                Each("LateUpdate");
            }
            finally
            {
                Input.EndFrame();
                Flush();
                inFrame = false;
                if (pendingScene != null)
                {
                    var scene = pendingScene;
                    pendingScene = null;
                    SceneManagement.SceneManager.Load(scene);
                }
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void AwakeAndStart()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (var b in World.Components<MonoBehaviour>().Where(b => !b.m_awoken))
                {
                    b.m_awoken = any = true;
                    Call(b, "Awake", null, false);
                }
                foreach (var b in World.Components<MonoBehaviour>().Where(b => !b.m_started && b.enabled && b))
                {
                    b.m_started = any = true;
                    Call(b, "Start", null, false);
                }
            }
        }

        static void Each(string message)
        {
            foreach (var b in World.Components<MonoBehaviour>())
            {
                if (b.m_started && b.enabled && b)
                {
                    Call(b, message, null, false);
                }
            }
        }

        /// <summary>
        /// The hit test here takes position as the rect's centre and sizeDelta as its full size,
        /// ignoring pivot, anchors, scale and rotation. Every object under the pointer with an
        /// enabled handler gets enter and exit events, even one covered by another, unlike Unity's
        /// event system, which raycasts and picks the topmost hit. The PointerEventData passed is
        /// always a new, empty one.
        /// </summary>
        static void PointerEvents()
        {
            hovered.RemoveWhere(g => !g);
            foreach (var go in World.Objects().ToList())
            {
                var handlers = go.m_components.OfType<Behaviour>().Where(b => b.enabled && b is IEventSystemHandler).ToList();
                if (!(go.transform is RectTransform rect) || handlers.Count == 0)
                {
                    continue;
                }
                var d = Input.mousePosition - rect.position;
                bool inside = Math.Abs(d.x) <= rect.sizeDelta.x / 2 && Math.Abs(d.y) <= rect.sizeDelta.y / 2;
                if (inside && hovered.Add(go))
                {
                    handlers.OfType<IPointerEnterHandler>().ToList().ForEach(h => Guard("OnPointerEnter", () => h.OnPointerEnter(new PointerEventData())));
                }
                else if (!inside && hovered.Remove(go))
                {
                    handlers.OfType<IPointerExitHandler>().ToList().ForEach(h => Guard("OnPointerExit", () => h.OnPointerExit(new PointerEventData())));
                }
            }
        }

        internal static bool Resume(Coroutine co)
        {
            bool more = false;
            Guard(co.m_owner.GetType().Name + " coroutine", () => more = co.m_routine.MoveNext());
            return more;
        }

        // Calls a message method by name, private ones and those of base classes too, the most
        // derived one winning. With passArg, a one-parameter method gets the value (a string is
        // converted to the parameter's type, as the start's `send` command gives strings).
        internal static void Call(MonoBehaviour target, string name, object arg, bool passArg)
        {
            var type = target.GetType();
            if (!s_methods.TryGetValue((type, name), out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                }
                s_methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            var parameters = method.GetParameters();
            object[] args = null;
            if (parameters.Length == 1)
            {
                var p = parameters[0].ParameterType;
                if (arg is string s && p != typeof(string) && p != typeof(object))
                {
                    arg = p.IsEnum ? Enum.Parse(p, s) : Convert.ChangeType(s, p, CultureInfo.InvariantCulture);
                }
                args = new[] { passArg ? arg : null };
            }
            Guard(type.Name + "." + name, () => method.Invoke(target, args));
        }

        // As Unity: an exception in one script is logged and the frame goes on.
        internal static void Guard(string where, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Debug.LogError($"[exception] {where}: {inner.GetType().Name}: {inner.Message}");
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj && !s_toDestroy.Any(o => ReferenceEquals(o, obj)))
            {
                s_toDestroy.Add(obj);
            }
        }

        static void Flush()
        {
            while (s_toDestroy.Count > 0)
            {
                var list = s_toDestroy.ToList();
                s_toDestroy.Clear();
                list.ForEach(DestroyNow);
            }
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent to the destroyed behaviours here, unlike
        /// Unity, which calls OnDestroy on destroyed scripts.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.SelfAndDescendants().ToList())
                {
                    t.gameObject.m_components.ForEach(c => c.m_destroyed = true);
                    t.gameObject.m_destroyed = true;
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.m_children.Remove(go.transform);
                }
                World.roots.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.m_components.Remove(c);
            }
            obj.m_destroyed = true;
        }

        internal static void Reset()
        {
            World.roots.ToList().ForEach(DestroyNow);
            s_toDestroy.Clear();
            invokes.Clear();
            coroutines.Clear();
            hovered.Clear();
            context.Clear();
            pendingScene = null;
            Physics.Reset();
            Input.EndFrame();
            Time.time = 0;
        }
    }

    // Unity's serializer, as far as the scripts rest on it.
    internal static class Serializer
    {
        static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                // Jagged arrays such as int[][] pass this check, because each element type is
                // checked recursively. Unity does not serialize nested arrays.
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A List of Lists, such as List<List<int>>, passes this check too, while Unity
                // does not serialize nested lists.
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            // Any struct outside the core library counts as serializable here even without
            // [Serializable]. Unity needs that attribute on custom structs as well as on classes.
            return t.Assembly != typeof(object).Assembly && (t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false));
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // [NonSerialized] is not checked here, so a public field marked with it is
                    // still treated as serialized. Unity skips such fields.
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsContainer(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
            || t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t);

        // The serializer never leaves an array, List or [Serializable] class field null.
        internal static void FillNulls(object target, int depth = 0)
        {
            foreach (var f in Fields(target.GetType()).Where(f => f.GetValue(target) == null && IsContainer(f.FieldType)))
            {
                var value = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true);
                // Filling nested fields stops after seven levels here, so deeper fields are left
                // null, while Unity's serialization depth limit is ten.
                if (depth < 7)
                {
                    FillNulls(value, depth + 1);
                }
                f.SetValue(target, value);
            }
        }

        // Instantiate: copies the hierarchy; references to objects inside it point at their copies.
        internal static GameObject CopyHierarchy(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = Clone(source, parent, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                foreach (var f in Fields(pair.Key.GetType()))
                {
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                }
            }
            return root;
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool rect = source.transform is RectTransform;
            var go = new GameObject(source.name, rect ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = source.tag };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.transform.m_localPosition = source.transform.m_localPosition;
            go.transform.m_localRotation = source.transform.m_localRotation;
            go.transform.m_localScale = source.transform.m_localScale;
            if (rect)
            {
                ((RectTransform)go.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
            }
            foreach (var c in source.m_components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.m_children)
            {
                Clone(child.gameObject, go.transform, map);
            }
            return go;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _:
                    return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(Copy(a.GetValue(i), map), i);
                    }
                    return array;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        newList.Add(Copy(item, map));
                    }
                    return newList;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine")
            {
                return value;
            }
            var result = Activator.CreateInstance(type, true);
            foreach (var f in Fields(type))
            {
                f.SetValue(result, Copy(f.GetValue(value), map));
            }
            return result;
        }
    }
}
