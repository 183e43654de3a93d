// Stand-in for the Unity engine: the loaded scene and the frame loop that a host runs, with the
// time, input and screen that the scripts read.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// Advances the time, calls Start once on each behaviour before its first Update, then
        /// Update and OnGUI on every behaviour, then runs a scene load that was asked for.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.deltaTime;

            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in objects)
            {
                foreach (Component component in gameObject.m_components)
                {
                    if (component is MonoBehaviour behaviour)
                        behaviours.Add(behaviour);
                }
            }

            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update");
            }
            GUI.drawn.Clear();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "OnGUI");
            }

            SceneManagement.SceneManager.LoadPending();
        }

        // The scripts' messages are private, so they are found by name.
        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1.0f / 60.0f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> m_axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float value;
            m_axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>
        /// The host sets each axis from the players' sticks.
        /// </summary>
        public static void SetAxis(string axisName, float value)
        {
            m_axes[axisName] = value;
        }
    }

    public static class Screen
    {
        public static int width = 800;
    }
}
