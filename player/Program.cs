/*
 * Reads commands from standard input and runs them against the Engine. Main resets the Engine,
 * rebuilds the scene registry and loads "Splash", then hands each line to Command until input runs
 * out or a script sets Engine.quit. Command splits the line into words and sends it to Tap, a
 * one-frame key press, Drive, a run of frames, or Show. Key, drive, a tap that finds its handler,
 * and wait step Engine.Frame, so scripts react before the next line. Tap and Show call Engine.Draw
 * first, so a newly loaded scene has run its Start before it is searched or printed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the game: plays the engine's part, loading "Splash" and then reading the player's taps,
/// keys and driving as one typed command a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Reset must come before Load, because Load looks the scene's builder up in Engine.scenes,
        // which Scenes.Register fills.
        Reset();
        Load("Splash");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    /// <summary>A fresh start: no scene, no saved prefs, the clock at 0.</summary>
    public static void Reset()
    {
        Engine.Reset();
        Scenes.Register();
    }

    public static void Load(string scene) => Engine.Load(scene);

    public static void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first is parsed with the invariant culture, so "1.5" reads the same
        // in any locale. A word that is not a number becomes NaN, which fails drive's NaN check
        // and wait's ">= 0" test (NaN >= 0 is false).
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : float.NaN).ToArray();
        if (words.Length == 0)
            return;
        if (words[0] == "tap" && words.Length is 2 or 3)
            Tap(words[1], words.Skip(2).ToArray());
        else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key))
        {
            // The key stays in the held set for exactly one frame, so Input.GetKeyDown reports it
            // only during that frame.
            Engine.held.Add(key);
            Engine.Frame();
            Engine.held.Remove(key);
        }
        else if (words[0] == "drive" && numbers.Length == 3 && !numbers.Any(float.IsNaN))
            Drive(numbers[0], numbers[1], numbers[2]);
        else if (words[0] == "wait" && numbers.Length == 1 && numbers[0] >= 0)
            for (int i = 0; i < Math.Round(numbers[0] * 60) && !Engine.quit; i++)
                Engine.Frame();
        else if (words[0] == "show" && words.Length == 1)
            Show();
        else
            Console.WriteLine("? not a command: " + line + " (tap HANDLER [N], key KEY, drive X Z YAW, wait SECONDS, show)");
    }

    /// <summary>A tap on the button wired to a script's public method, then one frame.</summary>
    static void Tap(string handler, string[] args)
    {
        // Without this, a scene that was just loaded would not have run Start, and its scripts
        // might not yet be set up to take the tap.
        Engine.Draw();
        foreach (var script in Engine.Running())
        {
            // DeclaredOnly ignores inherited public methods, so only a script's own handlers
            // answer. The first running script that declares the name wins.
            var method = script.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null)
                continue;
            var parameters = method.GetParameters();
            // Either the argument count does not match the method, or a single argument is not a
            // whole number. In both cases the tap is refused and no frame runs.
            if (parameters.Length != args.Length || (args.Length == 1 && !int.TryParse(args[0], out _)))
            {
                Console.WriteLine($"? {handler} takes {(parameters.Length == 1 ? "a whole number" : "no number")}");
                return;
            }
            Engine.Invoke(script, method, args.Select(a => (object)int.Parse(a)).ToArray());
            Engine.Frame();
            // Only the first matching script gets the tap.
            return;
        }
        Console.WriteLine($"? no button for {handler} in {Application.loadedLevelName}");
    }

    /// <summary>Brings the player's vehicle to X, Z and heading YAW, unless it is held in place; then one frame.</summary>
    static void Drive(float x, float z, float yaw)
    {
        var vehicle = GameObject.FindGameObjectWithTag("Player");
        if (vehicle == null)
            Console.WriteLine("? no vehicle to drive in " + Application.loadedLevelName);
        else if (vehicle.GetComponent<Rigidbody>().isKinematic)
            Console.WriteLine("the bus is held and can't move");
        else
        {
            // The current height is kept and only x and z change. The rotation becomes a pure yaw,
            // which drops any pitch or roll.
            vehicle.transform.position = new Vector3(x, vehicle.transform.position.y, z);
            vehicle.transform.rotation = Quaternion.Euler(0, yaw, 0);
        }
        // The frame runs even when nothing moved, so every drive advances the clock by 1/60 s.
        Engine.Frame();
    }

    /// <summary>Prints each active object under its parent, with what the screen would show of it.</summary>
    static void Show()
    {
        Engine.Draw();
        Console.WriteLine("== " + Application.loadedLevelName);
        // Roots are objects with no parent. Prefabs do not appear, because Resources.Add takes
        // them out of Engine.objects.
        foreach (var root in Engine.objects.Where(o => o.transform.parent == null).ToList())
            Show(root.transform, 1);
    }

    static void Show(Transform t, int depth)
    {
        var o = t.gameObject;
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!o.activeSelf)
            return;
        var line = new StringBuilder(new string(' ', 2 * depth) + o.name);
        if (o.tag != "Untagged")
            line.Append($" [{o.tag}]");
        // Tagged objects print their position even at the origin.
        if (o.tag != "Untagged" || t.position != Vector3.zero)
            line.Append(" at " + t.position);
        // The yaw is rounded before the test, so 359.6 rounds to 360 and shows no heading, while
        // 90 gives " heading 90".
        if (Math.Round(t.eulerAngles.y) % 360 != 0)
            line.Append(FormattableString.Invariant($" heading {t.eulerAngles.y:0}"));
        if (o.GetComponent<Text>() is Text text)
            line.Append($" \"{text.text}\"" + Tint(text.color));
        if (o.GetComponent<Image>() is Image image)
            line.Append(FormattableString.Invariant($" fill {image.fillAmount:0.###}") + Tint(image.color));
        if (t.localScale != Vector3.one)
            line.Append(" scale " + t.localScale);
        foreach (var off in o.components.OfType<Behaviour>().Where(b => !b.enabled))
            line.Append($" ({off.GetType().Name} off)");
        Console.WriteLine(line);
        foreach (var child in t.children.ToList())
            Show(child, depth + 1);
    }

    /// <summary>
    /// Only exact matches get a colour name, and alpha is ignored. A grey level button of (0.5,
    /// 0.5, 0.5, 1) prints " colour (0.5, 0.5, 0.5)".
    /// </summary>
    static string Tint(Color c) =>
        c == Color.white ? "" : c == Color.red ? " red" : c == Color.yellow ? " yellow" : c == Color.green ? " green"
        : FormattableString.Invariant($" colour ({c.r:0.##}, {c.g:0.##}, {c.b:0.##})");
}
