// Stand-in for the Unity engine: the player's frame loop, driven by the host (stubs/Player) and the tests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// One RunFrame is one Unity frame: game time advances by FrameStep, then
    /// Start for scripts that have not started, FixedUpdate (as many fixed steps as fit), Update,
    /// Invoke timers, coroutines, LateUpdate, end-of-frame coroutines, then the objects that Destroy named.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>Seconds of game time per frame (30 frames a second).</summary>
        public static float FrameStep = 1f / 30f;

        /// <summary>Exceptions thrown by scripts during the loop; each is logged and the loop goes on, as in Unity.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();

        public static void RunFrame()
        {
            Application.isPlaying = true;
            Time.frameCount++;
            Time.unscaledTime += FrameStep;
            Time.deltaTime = FrameStep;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> all = Lifecycle.Behaviours();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    if (Lifecycle.Call(mb, "Start") is IEnumerator routine && Runs(mb))
                        mb.StartCoroutine(routine);
                }
            }
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Send(all, "FixedUpdate");
                Resume(LoopPhase.Fixed);
            }
            Send(all, "Update");
            RunInvokes(all);
            Resume(LoopPhase.Update);
            Send(all, "LateUpdate");
            Resume(LoopPhase.EndOfFrame);
            DestroyPending();
        }

        /// <summary>Destroys every object and clears time, timers, input and settings, so the next run starts clean.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Lifecycle.Roots())
                Lifecycle.DestroyNow(go);
            Lifecycle.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Exceptions.Clear();
            Time.Reset();
            Input.Reset();
            Resources.UnloadAll();
            Random.InitState(0);
            Application.isPlaying = false;
            Application.quitRequested = false;
            Application.openedURLs.Clear();
        }

        /// <summary>
        /// Calls the method named (with value as its one argument, if it takes one) on every awake script
        /// of an active object, as the player sends OnApplicationPause(bool) and OnApplicationQuit.
        /// </summary>
        public static void Broadcast(string methodName, object value = null)
        {
            foreach (MonoBehaviour mb in Lifecycle.Behaviours())
                if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Lifecycle.CallByName(mb, methodName, value);
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void AddCoroutine(Coroutine co)
        {
            coroutines.Add(co);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static bool Runs(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        private static void Send(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour mb in all)
                if (mb.started && Runs(mb) && Lifecycle.Has(mb, message))
                    Lifecycle.Call(mb, message);
        }

        private static void RunInvokes(List<MonoBehaviour> all)
        {
            foreach (MonoBehaviour mb in all)
            {
                foreach (InvokeTimer t in mb.invokes.ToArray())
                {
                    if (mb.destroyed || t.due > Time.time + 1e-5f || !mb.invokes.Contains(t))
                        continue;
                    if (t.repeat > 0f)
                        t.due += t.repeat;
                    else
                        mb.invokes.Remove(t);
                    Lifecycle.Call(mb, t.methodName);
                }
            }
        }

        private static void Resume(LoopPhase phase)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine co in coroutines.ToArray())
                if (co.Ready(phase))
                    co.Step();
        }

        private static void DestroyPending()
        {
            foreach (KeyValuePair<Object, float> p in pendingDestroy.ToArray())
            {
                if (p.Value <= Time.time + 1e-5f)
                {
                    pendingDestroy.Remove(p);
                    if (p.Key)
                        Lifecycle.DestroyNow(p.Key);
                }
            }
        }
    }
}
