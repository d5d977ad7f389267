// The stand-in's own host-facing members, for the start (example/) and the tests: what Unity's
// editor and player would do around the scripts (step a frame, set the frame's input, set a
// serialized field, make a prefab or an asset, register a scene builder or a resource).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace StandIn
{
    public static class Host
    {
        public static TextWriter Output = Console.Out;
        public static readonly List<string> Errors = new List<string>();
        public static bool QuitRequested { get; internal set; }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Loop.Step();
            }
        }

        public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;
        public static void RegisterResource(string path, UnityEngine.Object asset) => Resources.assets[path] = asset;

        // Input for the next frame: a press lasts one frame unless held, until Release.
        public static void Press(KeyCode key, bool hold = false)
        {
            Input.down.Add(key);
            Input.held.Add(key);
            if (!hold)
            {
                Input.once.Add(key);
            }
        }

        public static void Release(KeyCode key) => Input.held.Remove(key);
        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // A prefab: an object outside the scene that gets no messages and that Find doesn't see.
        public static GameObject Prefab(GameObject go)
        {
            go.m_asset = true;
            UnityEngine.World.roots.Remove(go);
            return go;
        }

        public static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

        public static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
        {
            var c = go.AddComponent<T>();
            foreach (var (field, value) in fields)
            {
                Set(c, field, value);
            }
            return c;
        }

        public static void Set(object target, string field, object value)
        {
            var f = Field(target.GetType(), field);
            if (value != null && !f.FieldType.IsInstanceOfType(value))
            {
                value = f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture);
            }
            f.SetValue(target, value);
        }

        public static IEnumerable<FieldInfo> SerializedFields(Type type) => Serializer.Fields(type);

        public static object Get(object target, string field) => Field(target.GetType(), field).GetValue(target);

        static FieldInfo Field(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null)
                {
                    return f;
                }
            }
            throw new MissingFieldException(type.Name, name);
        }

        public static string PathOf(GameObject go) =>
            go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        // A fresh world, as entering play mode: no objects, time 0, and the scripts' static fields
        // set again by their initializers (Unity reloads the scripts' domain).
        public static void Reset()
        {
            Loop.Reset();
            Effekseer.EffekseerHandle.playing.Clear();
            Errors.Clear();
            QuitRequested = false;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Input.mousePosition = Vector3.zero;
            Input.held.Clear();
            var scripts = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(Host).Assembly.GetName().Name)).SelectMany(a => a.GetTypes())
                .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.ContainsGenericParameters);
            foreach (var type in scripts)
            {
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                {
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
                type.TypeInitializer?.Invoke(null, null);
            }
        }
    }
}
