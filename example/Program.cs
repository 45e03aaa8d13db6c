// The start: builds the scene, loads it, then turns typed commands, one a line, into what the
// engine would deliver (clicks, keys, contacts, frames) until the input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Commands run until Console.ReadLine returns null at the end of input. PlayerPrefs.Save runs
    /// only after that, so values set during the session reach the file only when input ends
    /// normally.
    /// </summary>
    static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        PlayerPrefs.Save();
    }

    public static void Run(string line)
    {
        // Splitting drops empty entries, so runs of spaces collapse into one, and a blank or
        // all-space line returns here without being echoed.
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        Console.WriteLine("> " + line);
        GameObject a, b;
        if (w[0] is "send" or "click" or "key" or "enter") Engine.Starts();
        switch (w[0])
        {
            // A case whose when guard fails falls through to default, so click given two names
            // prints unknown command rather than doing nothing.
            case "send" when w.Length >= 3:
                // Everything after the method name is rejoined with single spaces into one string
                // argument. With no fourth word, the argument is null.
                if ((a = Find(w[1])) != null) Engine.Send(a, w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, true);
                break;
            case "click" when w.Length == 2:
                if ((a = Find(w[1])) != null) a.GetComponent<Button>()?.onClick.Invoke();
                break;
            // Enum.TryParse is case-sensitive here, so key o fails. It also accepts a number, so
            // key 2 gives KeyCode.K.
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key):
                Engine.Key(key);
                break;
            case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // The frame count is the ratio rounded by Math.Round, which sends halves to the
                // even neighbour: a ratio of 2.5 runs 2 frames and 3.5 runs 4. A zero or negative
                // time runs none.
                for (int i = 0; i < Math.Round(seconds / Engine.frameTime); i++) Engine.Frame();
                break;
            case "enter" when w.Length == 3:
                // Short-circuiting means only the first missing name gets reported, and nothing is
                // sent unless both objects exist. Each side then receives the other's Collider,
                // which is null if that object has none.
                if ((a = Find(w[1])) == null || (b = Find(w[2])) == null) break;
                Engine.Send(a, "OnTriggerEnter", b.GetComponent<Collider>(), false);
                Engine.Send(b, "OnTriggerEnter", a.GetComponent<Collider>(), false);
                break;
            case "set" when w.Length >= 4:
                if ((a = Find(w[1])) != null) Member(a, w[2], string.Join(" ", w.Skip(3)));
                break;
            case "get" when w.Length == 3:
                if ((a = Find(w[1])) != null) Member(a, w[2], null);
                break;
            case "show":
                foreach (var go in Engine.Active)
                    foreach (var text in go.GetComponents<Text>()) Console.WriteLine(go.name + ": " + text.text);
                Console.WriteLine("timeScale: " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
                break;
            case "gizmos":
                foreach (var go in Engine.Active) Engine.Send(go, "OnDrawGizmos", null, false);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    // An active object by name, or A/B for a child of one.
    static GameObject Find(string path)
    {
        var parts = path.Split('/', 2);
        var go = GameObject.Find(parts[0]);
        if (go != null && parts.Length > 1) go = go.transform.Find(parts[1])?.gameObject;
        if (go == null) Console.WriteLine("no active object " + path);
        return go;
    }

    // The inspector: reads or writes Component.member of an object.
    static void Member(GameObject go, string path, string value)
    {
        var parts = path.Split('.');
        // The first part names either the GameObject itself or the first component whose short
        // type name matches. A path with no dot, or with more than one, leaves field and property
        // null and prints no member.
        object c = parts[0] == "GameObject" ? go : go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
        const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        var field = parts.Length == 2 ? c?.GetType().GetField(parts[1], all) : null;
        var property = parts.Length == 2 && field == null ? c?.GetType().GetProperty(parts[1], all) : null;
        var type = field?.FieldType ?? property?.PropertyType;
        if (type == null)
            Console.WriteLine("no member " + path + " on " + go.name);
        else if (value == null)
            Console.WriteLine(go.name + " " + path + " = " + Format(field != null ? field.GetValue(c) : property.GetValue(c)));
        else
            try
            {
                var v = Parse(value, type);
                if (field != null) field.SetValue(c, v); else property.SetValue(c, v);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("not a " + type.Name + ": " + value);
            }
    }

    static object Parse(string value, Type type)
    {
        if (type != typeof(Vector3) && type != typeof(Vector2) && type != typeof(Quaternion))
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        // Vector2 reads only the first two numbers, so 1,2,3 gives (1,2). Fewer numbers than
        // needed throw IndexOutOfRangeException, which Member turns into its not-a message.
        var n = value.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
        return type == typeof(Vector3) ? new Vector3(n[0], n[1], n[2]) : Quaternion.Euler(n[0], n[1], n[2]);
    }

    /// <summary>
    /// Case order matters. A Quaternion prints as Euler degrees in the same x,y,z form that Parse
    /// accepts. An array formats each element, so a GameObject array such as Stars prints
    /// Star1,Star2,Star3.
    /// </summary>
    static string Format(object value) => value switch
    {
        Quaternion q => q.eulerAngles.ToString(),
        UnityEngine.Object o => o ? o.name : "null",
        Array a => string.Join(",", a.Cast<object>().Select(Format)),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value?.ToString() ?? "null",
    };
}
