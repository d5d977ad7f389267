// The start: does the host's part of Unity and no more. Loads TitleScene and runs frames at 60 a
// second of real time while it reads commands from standard input, one a line (see README). It ends
// when input ends or the game quits.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // Builders are registered by name first, since the load on the next line asks for
        // TitleScene by that name.
        Scenes.Register();
        SceneManager.LoadScene("TitleScene");
        var commands = new BlockingCollection<string>();
        // Console.ReadLine blocks, so input is read on its own thread and the frame loop only
        // polls the queue; as a background thread it cannot keep the process alive once the loop
        // ends.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                commands.Add(line);
            }
            // Marks the end of input, so IsCompleted turns true once the last queued command has
            // been taken.
            commands.CompleteAdding();
        }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        int wait = 0;
        for (long frame = 1; !Host.QuitRequested; frame++)
        {
            // Takes queued commands in one frame until one asks to wait. Example: wait 3 makes Run
            // return 3, taking stops, and Step runs while wait counts 3, 2, 1 down to 0, so three
            // frames pass before the next command.
            while (wait == 0 && commands.TryTake(out var line))
            {
                wait = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            // Stops only when input is closed, every command is taken and no wait remains, before
            // stepping another frame.
            if (wait == 0 && commands.IsCompleted)
            {
                break;
            }
            Host.Step();
            wait = Math.Max(0, wait - 1);
            // Frame n is due at n*1000/60 ms, e.g. frame 60 at 1000 ms; at 990 elapsed the loop
            // sleeps 10. When late, ahead is negative and frames run back to back until caught up.
            var ahead = frame * 1000 / 60 - clock.ElapsedMilliseconds;
            if (ahead > 0)
            {
                Thread.Sleep((int)ahead);
            }
        }
    }

    // Runs one command; gives the number of frames to run before the next.
    static int Run(string[] c)
    {
        // F parses with the invariant culture so 0.5 reads the same on any locale; Button turns 0,
        // 1, 2 into Mouse0, Mouse1, Mouse2; Key reads a KeyCode name in any letter case.
        float F(int i) => float.Parse(c[i], CultureInfo.InvariantCulture);
        KeyCode Button(int i) => KeyCode.Mouse0 + int.Parse(c[i]);
        KeyCode Key(int i) => Enum.Parse<KeyCode>(c[i], true);
        try
        {
            switch (c.FirstOrDefault())
            {
                case null: break;
                // wait alone waits one frame; wait 0 waits none.
                case "wait": return c.Length > 1 ? int.Parse(c[1]) : 1;
                case "key": Host.Press(Key(1)); break;
                case "hold": Host.Press(Key(1), true); break;
                case "release": Host.Release(Key(1)); break;
                case "click": Host.Press(Button(1)); break;
                case "press": Host.Press(Button(1), true); break;
                case "lift": Host.Release(Button(1)); break;
                case "mouse": Host.MoveMouse(F(1), F(2)); break;
                case "axis":
                    Host.SetAxis("Mouse X", F(1));
                    Host.SetAxis("Mouse Y", F(2));
                    Host.SetAxis("Mouse ScrollWheel", F(3));
                    break;
                case "place": Find(c[1]).transform.position = new Vector3(F(2), F(3), F(4)); break;
                case "send": Find(c[1]).SendMessage(c[2], c.Length > 3 ? c[3] : null); break;
                // The rest of the line is rejoined as the path, so names with spaces such as Main
                // Camera work.
                case "show": Console.WriteLine(Show(Find(string.Join(' ', c.Skip(1))))); break;
                default: Console.WriteLine("[host] unknown command: " + c[0]); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
        {
            // Only input faults land here (missing argument, bad number, unknown key, object not
            // found); the line is echoed and the run goes on. Other exceptions are not caught.
            Console.WriteLine($"[host] {string.Join(' ', c)}: {e.Message}");
        }
        return 0;
    }

    /// <summary>
    /// A missing object becomes an ArgumentException so Run reports it rather than acting on null.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no object " + path);

    // The object's world position, rotation, scale and children, then each component's serialized fields
    // and public properties.
    static string Show(GameObject go)
    {
        // Plain Transform is skipped because the header below prints its values; RectTransform is
        // a different type and stays.
        var parts = go.GetComponents<Component>().Where(c => c.GetType() != typeof(Transform)).Select(c =>
        {
            // Private serialized fields declared in the UnityEngine assembly are left out, so
            // Behaviour's flag shows once, as the enabled property; for a RectTransform only
            // properties it declares itself, such as sizeDelta, are listed.
            var values = Host.SerializedFields(c.GetType()).Where(f => !(f.IsPrivate && f.DeclaringType.Assembly == typeof(Component).Assembly)).Select(f => f.Name + "=" + Format(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => c is Transform ? p.DeclaringType == c.GetType() : p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object))
                    .Select(p => p.Name + "=" + Format(p.GetValue(c))));
            return c.GetType().Name + "(" + string.Join(", ", values) + ")";
        });
        var children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).name);
        return $"{Host.PathOf(go)} at {go.transform.position} rotation {go.transform.eulerAngles} scale {go.transform.localScale} children [{string.Join(", ", children)}]: {string.Join("; ", parts)}";
    }

    static string Format(object value, int depth = 0)
    {
        switch (value)
        {
            case null: return "null";
            case UnityEngine.Object o: return o ? o.name : "null";
            // Strings are matched before IEnumerable, which they also are, so they print quoted
            // rather than as characters.
            case string s: return "\"" + s + "\"";
            // bool and char are not IFormattable, so they fall through to ToString below.
            case IFormattable f when value.GetType().IsPrimitive: return f.ToString(null, CultureInfo.InvariantCulture);
            case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(v => Format(v, depth + 1))) + "]";
        }
        var type = value.GetType();
        // depth stops expansion: anything nested deeper than two levels prints with ToString.
        if (type.IsPrimitive || type.IsEnum || type.Namespace == "UnityEngine" || depth > 2)
        {
            return value.ToString();
        }
        return "{" + string.Join(", ", Host.SerializedFields(type).Select(f => f.Name + "=" + Format(f.GetValue(value), depth + 1))) + "}";
    }
}
