// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour (messages, coroutines, Invoke).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
            internal set { go = value; }
        }

        public Transform transform => go.transform;

        public override string name
        {
            get { return go != null ? go.name : base.name; }
            set { if (go != null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();

        public T[] GetComponents<T>() => go.GetComponents<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);

        // What EngineHost.Dump shows for this component (null: nothing).
        protected internal virtual string DumpState() => null;
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken;
        internal bool onEnableSent;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (go != null) UpdateLive(go.live);
            }
        }

        // Brings the messages up to date with the object's state: Awake once, then OnEnable/OnDisable.
        internal void UpdateLive(bool isLive)
        {
            if (isLive && !awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
                if (destroyed || !go.live) return;
            }
            bool on = isLive && enabledValue && !destroyed;
            if (on == onEnableSent) return;
            onEnableSent = on;
            if (on) EngineHost.Send(this, "OnEnable");
            else
            {
                EngineHost.Send(this, "OnDisable");
                if (!isLive && this is MonoBehaviour mb) mb.StopAllCoroutines();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (go == null || !go.live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine);
            EngineHost.coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>
        /// Internal here; Unity's StopAllCoroutines is public.
        /// </summary>
        internal void StopAllCoroutines()
        {
            foreach (Coroutine c in EngineHost.coroutines)
                if (c.owner == this) c.done = true;
        }

        public void Invoke(string methodName, float time) => EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, at = Time.time + time });
        public void CancelInvoke(string methodName) => EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Every operation counts as finished from the start here, so a coroutine waiting on one
        /// goes on at its next step; Unity's becomes done only when the work completes.
        /// </summary>
        public bool isDone { get; internal set; } = true;

        /// <summary>
        /// Only 0 or 1 here; Unity's reports values in between while loading.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waitFor;
        float resumeAt;
        int waitFrame;
        internal bool atEndOfFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        // Whether it may go on now; endOfFrame: the end-of-frame phase is running.
        internal bool Ready(bool endOfFrame)
        {
            if (done) return false;
            if (owner.destroyed || !owner.go.live) { done = true; return false; }
            if (atEndOfFrame) return endOfFrame && EngineHost.frameCount > waitFrame;
            if (endOfFrame) return false;
            switch (waitFor)
            {
                case WaitForSeconds _: return Time.time >= resumeAt;
                case Coroutine c: return c.done;
                case WWW w: return w.isDone;
                case AsyncOperation a: return a.isDone;
                default: return EngineHost.frameCount > waitFrame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { stack.Push(nested); continue; }
                waitFor = cur;
                atEndOfFrame = cur is WaitForEndOfFrame;
                // A wait for the next frame (or the end of this one) started during the end-of-frame phase counts from the next frame.
                waitFrame = EngineHost.frameCount - (atEndOfFrame && !EngineHost.inEndOfFrame ? 1 : 0);
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
