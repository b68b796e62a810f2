// Does the engine's part for one screen: builds its GameObject with an AudioSource and the script,
// starts it, plays one action a frame and prints what each frame drew and did.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class ScreenHost
{
    /// <summary>One frame's input and how long it lasts.</summary>
    public readonly record struct Step(float Seconds, (float x, float y)? Click, KeyCode? Key);

    /// <summary>
    /// Length of one physics step. A click or key step lasts exactly this long, so it runs one
    /// FixedUpdate, and wait:1 runs 50.
    /// </summary>
    const float FixedStep = 0.02f;
    const string Usage = "usage: Example LevelsMenuScript|Maps|RotateCar WIDTHxHEIGHT [key=value ...] [click:x,y | key:Escape | wait:seconds ...]";

    public static int Main(string[] args)
    {
        try
        {
            // Any FormatException from here on ends in the usage text and exit code 2, whether it
            // comes from the size, a preference, the screen name or an action. "1280" alone passes
            // an empty height, which Whole rejects.
            var size = args.Length >= 2 ? args[1].Split('x') : throw new FormatException();
            // All actions are parsed before the screen opens, and each keeps its text for its
            // frame heading. The arguments without a colon are preferences.
            var steps = args.Skip(2).Where(a => a.Contains(':')).Select(a => (a, Parse(a))).ToList();
            var script = Open(args[0], Whole(size[0]), Whole(size.Length == 2 ? size[1] : ""),
                args.Skip(2).Where(a => !a.Contains(':')).ToArray());
            // Print clears the record, so this block holds what Start did and each later block
            // holds one frame.
            Print("start");
            foreach (var (text, step) in steps)
            {
                Frame(script.gameObject, step);
                Print($"frame {Engine.frame} {text}");
            }
            Console.WriteLine("preferences: " + string.Join(", ", PlayerPrefs.Stored.Select(p => $"{p.Key}={p.Value}")));
            Console.WriteLine($"angles: {script.transform.eulerAngles}");
            return 0;
        }
        catch (FormatException)
        {
            Console.Error.WriteLine(Usage);
            return 2;
        }
    }

    /// <summary>Starts the screen on a fresh engine with these saved preferences (key=value).</summary>
    public static MonoBehaviour Open(string screen, int width, int height, params string[] preferences)
    {
        // The screen is found by name in the assembly holding MainMenuNew. A missing type, or one
        // that is not a MonoBehaviour, counts as a usage error.
        var type = typeof(MainMenuNew).Assembly.GetType(screen);
        if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
            throw new FormatException();
        // Reset comes first because it also empties the stored preferences, which are filled just
        // after it.
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        foreach (var preference in preferences)
        {
            var pair = preference.Split('=', 2);
            if (pair.Length != 2 || pair[0] == "")
                throw new FormatException();
            // Whole numbers are stored as ints and everything else as strings, so "level1=50"
            // answers GetInt and "MusicOn=True" answers GetString.
            if (int.TryParse(pair[1], out var number))
                PlayerPrefs.SetInt(pair[0], number);
            else
                PlayerPrefs.SetString(pair[0], pair[1]);
        }
        var gameObject = new GameObject(screen);
        gameObject.AddComponent<AudioSource>();
        // AddComponent also gives the script's public serializable non-engine fields fresh
        // instances before Start runs.
        var script = (MonoBehaviour)gameObject.AddComponent(type);
        gameObject.SendMessage("Start");
        return script;
    }

    /// <summary>click:x,y and key:Escape last one physics step; wait:seconds lets that much time pass.</summary>
    public static Step Parse(string action)
    {
        var parts = action.Split(':', 2);
        var xy = parts[1].Split(',');
        switch (parts[0])
        {
            case "click" when xy.Length == 2:
                return new Step(FixedStep, (Number(xy[0]), Number(xy[1])), null);
            case "key" when Enum.TryParse(parts[1], out KeyCode key) && Enum.IsDefined(key):
                return new Step(FixedStep, null, key);
            case "wait":
                return new Step(Number(parts[1]), null, null);
        }
        throw new FormatException();
    }

    /// <summary>Update, a FixedUpdate for each physics step in the frame, the waiting coroutines, then OnGUI.</summary>
    public static void Frame(GameObject screen, Step step)
    {
        // Time advances before Update, so a wait that ends within this step resumes in this same
        // frame.
        Engine.frame++;
        Engine.time += step.Seconds;
        Engine.click = step.Click;
        Engine.keyDown = step.Key;
        screen.SendMessage("Update");
        // Rounding the quotient (for example 1 / 0.02 = 50 steps) keeps a float just under a whole
        // number from losing a step. wait:0 runs no steps.
        for (int i = (int)Math.Round(step.Seconds / FixedStep); i > 0; i--)
            screen.SendMessage("FixedUpdate");
        Engine.ResumeCoroutines();
        screen.SendMessage("OnGUI");
        // The input is cleared so the next frame does not see this click or key again.
        Engine.click = null;
        Engine.keyDown = null;
    }

    static void Print(string heading)
    {
        Console.WriteLine(heading + ":");
        foreach (var line in Engine.Record)
            Console.WriteLine("  " + line);
        Engine.Record.Clear();
    }

    static int Whole(string text) => int.TryParse(text, out var value) && value > 0 ? value : throw new FormatException();

    /// <summary>
    /// The invariant culture makes "6.9" parse in any locale. Negative values are rejected.
    /// </summary>
    static float Number(string text) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) && value >= 0 ? value : throw new FormatException();
}
