// Stand-in for the Loom thread helper: work runs on a worker thread and hands its results back
// to the main thread, where Loom's own component runs them in its Update.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
    private static Loom current;
    private static readonly List<Action> queue = new List<Action>();

    /// <summary>
    /// Actions started by RunAsync and not yet finished.
    /// </summary>
    internal static int running;

    /// <summary>
    /// Runs the action on a worker thread; what it throws is logged. Called on the main thread.
    /// </summary>
    public static void RunAsync(Action action)
    {
        if (!current)
        {
            var go = new GameObject("Loom");
            DontDestroyOnLoad(go);
            current = go.AddComponent<Loom>();
        }
        Interlocked.Increment(ref running);
        ThreadPool.QueueUserWorkItem(_ =>
        {
            try
            {
                Engine.Run(action);
            }
            finally
            {
                Interlocked.Decrement(ref running);
            }
        });
    }

    /// <summary>
    /// Queues the action for the main thread.
    /// </summary>
    public static void QueueOnMainThread(Action action)
    {
        lock (queue) queue.Add(action);
    }

    private void Update()
    {
        Action[] actions;
        lock (queue)
        {
            actions = queue.ToArray();
            queue.Clear();
        }
        foreach (var action in actions) Engine.Run(action);
    }

    /// <summary>
    /// What was queued for the main thread goes with the object that runs it.
    /// </summary>
    private void OnDestroy()
    {
        lock (queue) queue.Clear();
    }
}
