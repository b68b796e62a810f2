// A stand-in for the Unity engine: the host's state for one screen and the record of what the
// engine was asked to do. Not part of Unity; the example and the tests drive it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<string> Record = new List<string>();
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        public static float time;
        public static int frame;
        public static (float x, float y)? click;
        public static KeyCode? keyDown;

        static readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();

        internal static void Say(string line) => Record.Add(line);

        public static void Reset()
        {
            AudioListener.pause = false;
            GUI.skin = null;
            Record.Clear();
            Objects.Clear();
            coroutines.Clear();
            PlayerPrefs.Stored.Clear();
            time = 0;
            frame = 0;
            click = null;
            keyDown = null;
        }

        internal static void Start(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, frame));
        }

        /// <summary>Resumes each waiting coroutine that was not started this frame and whose wait is over.</summary>
        public static void ResumeCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.frame == frame || c.routine.Current is WaitForSeconds wait && time < wait.until)
                    continue;
                coroutines.Remove(c);
                if (c.routine.MoveNext())
                    coroutines.Add((c.routine, frame));
            }
        }
    }
}
