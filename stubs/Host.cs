// Stand-in for the Unity host's own side: the scene, the frame loop, clicks and pause. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Calls Start, Update, OnMouseDown and OnApplicationPause by name, as Unity does.
    /// </summary>
    public static class Host
    {
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static bool quitting;
        private static readonly List<KeyValuePair<IEnumerator, int>> coroutines = new List<KeyValuePair<IEnumerator, int>>();
        private static int frame;

        public static IReadOnlyList<GameObject> Scene
        {
            get { return scene; }
        }

        public static void NewScene()
        {
            scene.Clear();
            coroutines.Clear();
            quitting = false;
        }

        /// <summary>
        /// Runs frames for that many seconds at the fixed step, or until the app quits.
        /// </summary>
        public static void Run(float seconds)
        {
            // In Unity, frames follow real time with a varying deltaTime. Here every frame is
            // exactly FixedStep (0.02 s), so Run(1) is 50 frames, each with one Update and one
            // physics step.
            int end = frame + Frames(seconds);
            while (frame < end && !quitting)
            {
                frame++;
                List<MonoBehaviour> behaviours = Behaviours(scene);
                foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    Send(behaviour, "Update");
                }
                foreach (KeyValuePair<IEnumerator, int> due in coroutines.Where(c => c.Value <= frame).ToList())
                {
                    coroutines.Remove(due);
                    Advance(due.Key);
                }
                // Unity steps physics before Update within a frame; here bodies move after Update
                // and after any due coroutines.
                foreach (Rigidbody body in scene.Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null).ToList())
                {
                    body.Step();
                }
            }
        }

        /// <summary>
        /// A click cannot hit a hidden collider, so anything scaled to zero is not clickable.
        /// </summary>
        public static bool IsClickable(GameObject target)
        {
            Vector3 scale = target.transform.lossyScale;
            return scale.x * scale.y * scale.z != 0;
        }

        /// <summary>
        /// Returns false, and calls nothing, when the target is hidden.
        /// </summary>
        public static bool Click(GameObject target)
        {
            if (!IsClickable(target))
            {
                return false;
            }
            foreach (MonoBehaviour behaviour in Behaviours(new[] { target }))
            {
                Send(behaviour, "OnMouseDown");
            }
            return true;
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Behaviours(scene))
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
        }

        internal static void Advance(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                coroutines.Add(new KeyValuePair<IEnumerator, int>(routine, frame + (wait == null ? 0 : Frames(wait.seconds))));
            }
        }

        private static int Frames(float seconds)
        {
            return (int)Math.Round(seconds / FixedStep);
        }

        private static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
            {
                found.Invoke(behaviour, args);
            }
        }
    }
}
