using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Frames
{
    /// <summary>Plays one frame an action, as the example does, and gives what those frames recorded.</summary>
    public static string[] Play(MonoBehaviour screen, params string[] actions)
    {
        int start = Engine.Record.Count;
        foreach (var action in actions)
            ScreenHost.Frame(screen.gameObject, ScreenHost.Parse(action));
        return Engine.Record.Skip(start).ToArray();
    }

    /// <summary>The rect of a recorded line, e.g. "(304, 223, 144, 158)".</summary>
    public static string RectOf(string line) => line.Substring(line.IndexOf('('), line.IndexOf(')') - line.IndexOf('(') + 1);
}
