// Stand-in for the Unity engine's player loop, coroutines and Invoke timers. Stand-in only:
// EngineHost.Frame is the one hook by which the host runs a frame, as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static int frameCount;

        /// <summary>Runs one frame of deltaTime seconds: Start where due, Update, LateUpdate, the
        /// video players, then the coroutines and Invoke timers whose wait is over.</summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<Behaviour> live = components.FindAll(c => c is Behaviour b && b.isActiveAndEnabled).ConvertAll(c => (Behaviour)c);
            foreach (Behaviour b in live)
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Send("Start");
                }
            }
            foreach (string message in new[] { "Update", "LateUpdate" })
            {
                foreach (Behaviour b in live)
                {
                    if (b.isActiveAndEnabled) b.Send(message);
                }
            }
            foreach (Behaviour b in live)
            {
                if (b is Video.VideoPlayer player && player.isActiveAndEnabled) player.Advance(deltaTime);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.frame < frameCount && c.Ready()) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var call in invokes.ToArray())
            {
                if (call.due <= Time.time)
                {
                    invokes.Remove(call);
                    if (call.owner) call.owner.Send(call.method);
                }
            }
        }

        /// <summary>Runs the routine to its first yield at once, as Unity does.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine, frameCount);
            c.Step();
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner) c.done = true;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.time + delay));
        }
    }

    public sealed class Coroutine
    {
        internal readonly Behaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        float resumeAt;
        internal int frame;
        internal bool done;

        internal Coroutine(Behaviour owner, IEnumerator routine, int frame)
        {
            this.owner = owner;
            this.frame = frame;
            stack.Push(routine);
        }

        /// <summary>
        /// Only WaitForSeconds, WWW and Coroutine make a routine wait. Any other yielded object
        /// resumes on the next frame, whereas Unity also waits on objects such as AsyncOperation
        /// until they finish.
        /// </summary>
        internal bool Ready()
        {
            if (waiting is WaitForSeconds) return Time.time >= resumeAt;
            if (waiting is WWW www) return www.isDone;
            if (waiting is Coroutine c) return c.done;
            return true;
        }

        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    break;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waiting = top.Current;
                if (waiting is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Time moves only when Frame runs, by the deltaTime the host passes in, and not by the
        /// wall clock as it does in Unity.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
