/*
 * Lazily creates a single runner object that survives scene loads. Post queues actions under a
 * lock, and Update drains them one at a time, releasing the lock before running each action so
 * that an action can Post again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 常驻 (DontDestroyOnLoad) 的运行器: 跑 PPP, PPPHttp, IconManager, SocketNetTools 的协程,
/// Post 可在任何线程调用 (队列共用), 在主线程的 Update 里执行
/// </summary>
public class PPPRunner : MonoBehaviour
{
    static PPPRunner _instance;
    static Queue<Action> queue = new Queue<Action>();

    public static PPPRunner Instance
    {
        get
        {
            // 第一次 (或旧的被销毁后) 在主线程创建
            if (_instance == null)
            {
                lock (queue)
                {
                    queue.Clear();  // 旧运行器没做完的不要了
                }
                GameObject obj = new GameObject("PPPRunner");
                DontDestroyOnLoad(obj);
                _instance = obj.AddComponent<PPPRunner>();
            }
            return _instance;
        }
    }

    public void Post(Action act)
    {
        lock (queue)
        {
            queue.Enqueue(act);
        }
    }

    void Update()
    {
        while (true)
        {
            Action act;
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    return;
                }
                act = queue.Dequeue();
            }
            // Actions posted during this loop run in the same frame, because the queue is checked
            // again on every pass.
            act();
        }
    }
}
