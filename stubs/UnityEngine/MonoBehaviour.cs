// Stands in for the Unity engine's MonoBehaviour and coroutines: a plain stand-in that runs the
// scripts' Awake, Start, Update and coroutines when the host calls RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutine.Start(routine);
        }

        /// <summary>
        /// Runs one frame, as the engine's player loop does: Start once for each enabled behaviour
        /// not yet started, Update on each enabled behaviour, then the waiting coroutines.
        /// </summary>
        public static void RunFrame()
        {
            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }

            foreach (var behaviour in behaviours.ToArray())
            {
                if (behaviour.enabled)
                {
                    behaviour.Call("Update");
                }
            }

            Coroutine.ResumeAll();
        }

        internal void Awaken()
        {
            behaviours.Add(this);
            Call("Awake");
        }

        private void Call(string message)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class AsyncOperation
    {
        private volatile bool done;

        public bool isDone
        {
            get { return done; }
            internal set { done = value; }
        }
    }

    /// <summary>
    /// A routine and the routines it yielded, innermost on top. A yielded IEnumerator runs at
    /// once; its caller resumes on the frame after it ends. A yielded AsyncOperation is waited
    /// for; anything else resumes on the next frame.
    /// </summary>
    public sealed class Coroutine
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();
        private readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        private AsyncOperation operation;

        internal static Coroutine Start(IEnumerator routine)
        {
            var coroutine = new Coroutine();
            coroutine.routines.Push(routine);
            running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void ResumeAll()
        {
            foreach (var coroutine in running.ToArray())
            {
                if (coroutine.operation == null || coroutine.operation.isDone)
                {
                    coroutine.Step();
                }
            }
        }

        private void Step()
        {
            operation = null;
            while (routines.Count > 0)
            {
                var routine = routines.Peek();
                bool yielded;
                try
                {
                    yielded = routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    routines.Clear();
                    break;
                }

                if (!yielded)
                {
                    routines.Pop();
                    break;
                }

                if (routine.Current is IEnumerator nested)
                {
                    routines.Push(nested);
                    continue;
                }

                operation = routine.Current as AsyncOperation;
                return;
            }

            if (routines.Count == 0)
            {
                running.Remove(this);
            }
        }
    }
}
