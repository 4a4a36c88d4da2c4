// Stand-in for the ad network behind the Hippo ad SDK's Java side: SDK init state and
// the placements with their load state. No real ads: a load of a known placement after init
// succeeds, a show of a loaded one plays at once; every call is printed as one "[AdNetwork] ..." line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JavaStandIns
{
    public enum AdKind
    {
        Banner,
        Interstitial,
        Video
    }

    public sealed class Placement
    {
        public string Id;
        public bool Loaded;
        public bool Visible;
    }

    public sealed class AdNetwork
    {
        public const int ERROR_NOT_INITIALIZED = 1;
        public const int ERROR_EMPTY_PLACEMENT = 2;
        public const int ERROR_UNKNOWN_PLACEMENT = 3;
        public const int ERROR_NOT_LOADED = 4;

        private readonly Dictionary<string, Placement> m_placements = new Dictionary<string, Placement>();

        public bool Initialized;

        public static void Print(string line)
        {
            Console.WriteLine("[AdNetwork] " + line);
        }

        /// <summary>
        /// Makes the placement known for its kind. An empty id is never known; null is returned.
        /// </summary>
        public Placement Register(AdKind kind, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            Placement p = Find(kind, id);
            if (p == null)
            {
                p = new Placement { Id = id };
                m_placements.Add(Key(kind, id), p);
            }
            return p;
        }

        public Placement Find(AdKind kind, string id)
        {
            Placement p;
            return id != null && m_placements.TryGetValue(Key(kind, id), out p) ? p : null;
        }

        public bool IsLoaded(string id)
        {
            foreach (Placement p in m_placements.Values)
            {
                if (p.Id == id && p.Loaded)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Why a load of this placement cannot succeed, or 0 if it can.
        /// </summary>
        public int LoadError(AdKind kind, string id, out string message)
        {
            if (string.IsNullOrEmpty(id))
            {
                message = "placement id is empty";
                return ERROR_EMPTY_PLACEMENT;
            }
            if (Find(kind, id) == null)
            {
                message = "unknown placement id: " + id;
                return ERROR_UNKNOWN_PLACEMENT;
            }
            if (!Initialized)
            {
                message = "sdk not initialized";
                return ERROR_NOT_INITIALIZED;
            }
            message = null;
            return 0;
        }

        /// <summary>
        /// Why a show of this placement cannot go on, or 0 if it can.
        /// </summary>
        public int ShowError(AdKind kind, string id, out string message)
        {
            int code = LoadError(kind, id, out message);
            if (code != 0)
            {
                return code;
            }
            if (!Find(kind, id).Loaded)
            {
                message = "ad not loaded: " + id;
                return ERROR_NOT_LOADED;
            }
            return 0;
        }

        private static string Key(AdKind kind, string id)
        {
            return kind + "/" + id;
        }
    }

    /// <summary>
    /// Callbacks to one C# listener (an AndroidJavaProxy), collected while a call is handled so the
    /// call's line can name them, then delivered in order.
    /// </summary>
    internal sealed class Callbacks
    {
        private readonly AndroidJavaProxy m_listener;
        private readonly List<string> m_names = new List<string>();
        private readonly List<object[]> m_args = new List<object[]>();
        private readonly List<string> m_texts = new List<string>();

        public Callbacks(AndroidJavaProxy listener)
        {
            m_listener = listener;
        }

        public Callbacks Add(string name, params object[] args)
        {
            m_names.Add(name);
            m_args.Add(args);
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                parts[i] = args[i] is string ? "\"" + args[i] + "\"" : Convert.ToString(args[i]);
            }
            m_texts.Add(name + "(" + string.Join(", ", parts) + ")");
            return this;
        }

        /// <summary>
        /// Prints the call line with its outcome, then delivers the callbacks.
        /// </summary>
        public void PrintAndDeliver(string call, string outcome = null)
        {
            string line = call;
            if (outcome != null)
            {
                line += " -> " + outcome;
            }
            if (m_names.Count > 0)
            {
                line += " -> " + string.Join(", ", m_texts);
                if (m_listener == null)
                {
                    line += " (no listener)";
                }
            }
            AdNetwork.Print(line);
            if (m_listener == null)
            {
                return;
            }
            for (int i = 0; i < m_names.Count; i++)
            {
                m_listener.Invoke(m_names[i], m_args[i]);
            }
        }
    }
}
