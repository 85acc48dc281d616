// Stand-in for the Unity player loop, the host's part that no registry serves: the start and the
// tests run frames with it. Each frame moves the clock by FrameTime, then calls Start (once, before
// a behaviour's first frame) and Update on active, enabled behaviours, then resumes coroutines.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static double s_Time;
        internal static int s_Frame;
        private static readonly List<KeyValuePair<double, Action>> s_Later = new List<KeyValuePair<double, Action>>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        // Runs frames until this many seconds of game time have passed.
        public static void Run(float _seconds)
        {
            double end = s_Time + _seconds - 1e-6;
            do
                Frame();
            while (s_Time < end);
        }

        public static void Frame()
        {
            s_Frame++;
            s_Time += FrameTime;

            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);

            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour) && behaviour.enabled && !behaviour.m_Started)
                {
                    behaviour.m_Started = true;
                    Call(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour) && behaviour.enabled && behaviour.m_Started)
                    Call(behaviour, "Update");
            foreach (MonoBehaviour behaviour in behaviours)
                if (Runs(behaviour))
                {
                    foreach (Coroutine coroutine in behaviour.m_Coroutines.ToArray())
                        coroutine.Resume();
                    behaviour.m_Coroutines.RemoveAll(c => c.m_Done);
                }

            foreach (KeyValuePair<double, Action> later in s_Later.ToArray())
                if (later.Key <= s_Time + 1e-6)
                {
                    s_Later.Remove(later);
                    later.Value();
                }
        }

        // The message that the host sends when the app goes to the background.
        public static void Pause()
        {
            foreach (GameObject go in s_Objects.ToArray())
                go.SendMessage("OnApplicationPause", true);
        }

        // Unloads the scene: every object is destroyed and pending answers are dropped.
        public static void Clear()
        {
            foreach (GameObject go in s_Objects.ToArray())
                Object.Destroy(go);
            s_Later.Clear();
        }

        // Runs an answer of a stand-in service on the player loop, that many seconds from now.
        internal static void After(float _seconds, Action _action)
        {
            s_Later.Add(new KeyValuePair<double, Action>(s_Time + _seconds, _action));
        }

        private static bool Runs(MonoBehaviour _behaviour)
        {
            return !_behaviour.m_Destroyed && _behaviour.gameObject.activeInHierarchy;
        }

        // Calls a method by name, public or not, with no argument or with the one given.
        internal static void Call(MonoBehaviour _behaviour, string _method, object _value = null)
        {
            int count = _value == null ? 0 : 1;
            string key = _behaviour.GetType().FullName + "." + _method + count;
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                for (Type type = _behaviour.GetType(); type != null && method == null; type = type.BaseType)
                    foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == _method && m.GetParameters().Length == count)
                            method = m;
                s_Methods[key] = method;
            }
            if (method != null)
                method.Invoke(_behaviour, BindingFlags.DoNotWrapExceptions, null, count == 0 ? null : new[] { _value }, null);
        }
    }
}
