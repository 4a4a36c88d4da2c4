// Stand-in for UnityEngine's GUI (immediate-mode buttons drawn in OnGUI): GUI.Button returns true once
// for a label the host clicked with the stand-in extra GUI.Click, during the next OnGUI pass.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        private static readonly List<string> s_queued = new List<string>();
        private static readonly List<string> s_clicks = new List<string>();

        public static bool Button(Rect position, string text)
        {
            return s_clicks.Remove(text);
        }

        // Stand-in extra: a click on the button with this label, seen by the next OnGUI pass.
        public static void Click(string label)
        {
            s_queued.Add(label);
        }

        internal static void BeginPass()
        {
            s_clicks.Clear();
            s_clicks.AddRange(s_queued);
            s_queued.Clear();
        }

        // A click on no drawn button is lost, as a click on empty screen.
        internal static void EndPass()
        {
            s_clicks.Clear();
        }
    }
}
