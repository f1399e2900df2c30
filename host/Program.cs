// The start: plays the engine's part. It loads the scene "menu", then reads the player's input as
// typed commands, one a line, until the input ends; frames run at the engine stand-in's fixed step.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Invariant culture lets float.Parse read 0.5 with a dot on any machine and keeps dots in
        // printed numbers.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Load calls this builder, so it must be set before the first Load.
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load("menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A missing argument, a number that won't parse, or a message given the wrong count of
            // arguments prints bad command, and reading goes on.
            try
            {
                // A token is either a quoted run, which may hold spaces, or a run of non-spaces,
                // and the quotes are dropped: show "Old Father" gives show and Old Father.
                Run(Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray());
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is TargetParameterCountException)
            {
                Console.WriteLine($"bad command: {line}");
            }
        }
    }

    private static void Run(string[] a)
    {
        if (a.Length == 0)
            return;
        switch (a[0])
        {
            case "load":
                Engine.Load(a[1]);
                break;
            case "wait":
                // Seconds become whole frames of 0.02 s: wait 1 runs 50 frames, while wait 0.005
                // gives 0.25, which rounds to 0, so no frame runs.
                for (int i = (int)Math.Round(float.Parse(a[1]) / Time.deltaTime); i > 0; i--)
                    Engine.Frame();
                break;
            case "axis":
            case "button":
                // A value stays until it is set again: button Jump 1 holds the button over all
                // later frames until button Jump 0.
                Input.held[a[1]] = float.Parse(a[2]);
                break;
            case "show":
                GameObject shown = Named(a[1]);
                if (shown != null)
                    Show(shown);
                break;
            case "click":
                GameObject clicked = Active(a[1]);
                if (clicked != null)
                    clicked.SendMessage("OnMouseDown");
                break;
            case "touch":
                GameObject one = Active(a[1]);
                GameObject other = Active(a[2]);
                if (one != null && other != null)
                {
                    // Each side gets the other's Collider, or null where it has none; a
                    // CharacterController counts as a Collider.
                    one.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                    other.SendMessage("OnTriggerEnter", one.GetComponent<Collider>());
                }
                break;
            case "send":
                GameObject sent = Active(a[1]);
                if (sent != null)
                    sent.SendMessage(a[2], a.Skip(3).Select(n => (object)int.Parse(n)).ToArray());
                break;
            default:
                Console.WriteLine($"unknown command {a[0]}");
                break;
        }
    }

    private static GameObject Named(string name)
    {
        // o && skips destroyed objects through Object's bool conversion; inactive objects are
        // still found, which show needs.
        GameObject go = Engine.objects.FirstOrDefault(o => o && o.name == name);
        if (go == null)
            Console.WriteLine($"no object {name}");
        return go;
    }

    /// <summary>
    /// The named object where it is active, as the engine delivers input and events to none other.
    /// </summary>
    private static GameObject Active(string name)
    {
        GameObject go = Named(name);
        if (go != null && !go.activeInHierarchy)
        {
            Console.WriteLine($"{name} is hidden");
            return null;
        }
        return go;
    }

    /// <summary>
    /// Prints the object's state and the public values of its components.
    /// </summary>
    private static void Show(GameObject go)
    {
        Transform t = go.transform;
        Console.WriteLine($"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")}, position {t.position}, rotation {t.eulerAngles}, scale {t.localScale}");
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Type type = c.GetType();
            // Properties come only from the component's own class, so inherited ones such as
            // enabled and name are left out; a disabled Behaviour is marked instead.
            var values = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Format(f.GetValue(c)))
                .Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + " " + Format(p.GetValue(c))));
            Console.WriteLine($"  {type.Name}{(c is Behaviour b && !b.enabled ? " (disabled)" : "")}: {string.Join(", ", values)}");
        }
    }

    private static string Format(object value)
    {
        if (value is Material m)
            return $"{m.name} (color {m.color}, offset {m.mainTextureOffset})";
        if (value is UnityEngine.Object o)
            return o.name;
        if (value == null)
            return "none";
        // string is tested before IEnumerable, or it would print as a list of characters.
        if (value is string)
            return $"\"{value}\"";
        if (value is IEnumerable e)
            return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        // Floats keep up to two decimals: 2 prints as 2, and 0.333 as 0.33.
        return value is float f ? f.ToString("0.##") : value.ToString();
    }
}
