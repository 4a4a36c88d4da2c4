// Stand-in for the engine's script lifecycle: the scene's object list, message methods found by
// reflection (most-derived type first, non-public included), Awake and Start as objects become active
// (OnEnable, OnDisable and OnDestroy are not sent: no game script has them), and the end-of-frame
// destroy queue.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Scene objects in creation order.
        internal static readonly List<GameObject> objects = new List<GameObject>();

        private static readonly List<MonoBehaviour> s_pendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

        // ---- messages ----

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            (Type, string, int) key = (type, message, argCount);
            if (s_methods.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo withArgs = null;
                MethodInfo noArgs = null;
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != message || m.IsGenericMethodDefinition || m.IsAbstract)
                    {
                        continue;
                    }
                    int n = m.GetParameters().Length;
                    if (n == argCount)
                    {
                        withArgs = m;
                    }
                    else if (n == 0)
                    {
                        noArgs = m;
                    }
                }
                found = withArgs ?? noArgs;
                if (found != null)
                {
                    break;
                }
            }
            s_methods[key] = found;
            return found;
        }

        internal static bool HasMessage(MonoBehaviour mb, string message, int argCount)
        {
            return FindMessage(mb.GetType(), message, argCount) != null;
        }

        // Calls the message method if the script has one; an exception is logged, not thrown.
        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), message, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogExceptionStandIn(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogExceptionStandIn(e);
            }
        }

        // ---- scene membership and activation ----

        internal static void EnterScene(GameObject root)
        {
            root.inScene = true;
            objects.Add(root);
            foreach (Transform child in root.transform.children)
            {
                EnterScene(child.gameObject);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now)
            {
                return;
            }
            if (now)
            {
                Activate(go);
            }
            else
            {
                Deactivate(go);
            }
        }

        // The object has just become active in the scene: Awake (first time) for its scripts and
        // Start queued, then the same for its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c.destroyed)
                {
                    continue;
                }
                c.OnActivatedStandIn();
                if (c is MonoBehaviour mb)
                {
                    WakeAndEnable(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        private static void WakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                QueueStart(mb);
            }
        }

        private static void QueueStart(MonoBehaviour mb)
        {
            if (!mb.started && !mb.startQueued)
            {
                mb.startQueued = true;
                s_pendingStart.Add(mb);
            }
        }

        // The object (and its active children) has just stopped being active in the scene.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed)
                {
                    continue;
                }
                c.OnDeactivatedStandIn();
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    mb.enableSent = false;
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.go == null || !mb.go.activeInHierarchy || !mb.awoken)
            {
                return;
            }
            if (mb.enabled && !mb.enableSent)
            {
                mb.enableSent = true;
                QueueStart(mb);
            }
            else if (!mb.enabled && mb.enableSent)
            {
                mb.enableSent = false;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (!c.go.activeInHierarchy)
            {
                return;
            }
            c.OnActivatedStandIn();
            if (c is MonoBehaviour mb)
            {
                WakeAndEnable(mb);
            }
        }

        // ---- per-frame phases ----

        // Start for every enabled script that has not started yet (also those queued by a Start).
        internal static void RunPendingStarts()
        {
            while (s_pendingStart.Count > 0)
            {
                MonoBehaviour[] batch = s_pendingStart.ToArray();
                s_pendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.startQueued = false;
                    if (mb.started || mb.destroyed || !mb.enableSent)
                    {
                        continue;
                    }
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        // Sends a message to every started, enabled script on an active scene object.
        internal static void Broadcast(string message)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.started && mb.enableSent && !mb.destroyed && go.activeInHierarchy
                        && HasMessage(mb, message, 0))
                    {
                        Send(mb, message);
                    }
                }
            }
        }

        // Sends a message to every awoken script on an active scene object, enabled or not.
        internal static void BroadcastAll(string message, params object[] args)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    SendToObject(go, message, args);
                }
            }
        }

        // Sends a message to every awoken script on one object, enabled or not (as contacts are).
        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                {
                    Send(mb, message, args);
                }
            }
        }

        internal static void Tick(float deltaTime)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed)
                    {
                        c.TickStandIn(deltaTime);
                    }
                }
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed || s_pendingDestroy.Contains(obj))
            {
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
                return;
            }
            s_pendingDestroy.Add(obj);
        }

        internal static void ProcessDestroys()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] batch = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    Deactivate(go);
                }
                DestroyTree(go);
                go.transform.AttachRaw(null);
            }
            else
            {
                // A script destroyed on its own keeps its coroutines running in this stub, unlike
                // Unity, which stops them when the script is destroyed.
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                }
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.destroyed = true;
            if (go.inScene)
            {
                objects.Remove(go);
            }
        }
    }
}
