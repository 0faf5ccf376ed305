/*
 * Runs queued Job objects on a fixed pool of background worker threads owned by a singleton. Start
 * builds thread_max ThreadControl workers, and m_Threads is null until then, so RequestWork must
 * not be called before Start. RequestWork hands a job to the first worker whose queue is empty, or
 * to a chosen index. Each worker runs its own queue in order, logs exceptions, marks the job ended
 * and calls its callback on that worker thread. OnApplicationQuit aborts every worker.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

public class ThreadManager : RsSingleton<ThreadManager>
{
    private ThreadControl[] m_Threads = null;
    /// <summary>
    /// Start reads this once to size the pool, and RequestWork clamps indexes to it.
    /// </summary>
    public int thread_max = 2;

    public abstract class Job
    {   
        public Job()
        {
            this.Name = "base";
            this.isEnd = false;
            this.Callback = null;
        }
        public abstract void Work();
        public string Name{get; set;}
        /// <summary>
        /// RequestWork clears this and the worker sets it after Work finishes; a queued job that is
        /// already ended when the worker reaches it is dropped without running.
        /// </summary>
        public bool IsEnd { get { return isEnd; } set { isEnd = value; } }
        private bool isEnd;

        public delegate void Call(ThreadManager.Job obj);
        /// <summary>
        /// Invoked on the worker thread, not the main thread, after Work returns or throws, with
        /// IsEnd already true.
        /// </summary>
        public ThreadManager.Job.Call Callback;
    }

    /// <summary>
    /// スレッドを開始します.
    /// </summary>
    void Start()
    {
        m_Threads = new ThreadControl[thread_max];

        for (int i = 0; i < thread_max; i++)
        {
            m_Threads[i] = new ThreadControl(i);
        }
    }

    /// <summary>
    /// スレッドを終了します.
    /// </summary>
    void OnApplicationQuit()
    {
        if (m_Threads != null)
        {
            for(int i=0; i<thread_max; i++)
            {
                m_Threads[i].Abort();
                m_Threads[i] = null;
            }
        }
    }

    /// <summary>
    /// 追加できるjobが存在するスレッドに追加をリクエストします.
    /// （空きが無ければindexのスレッドにぶら下げます）
    /// （先に登録されている順番に空きを探します）
    ///  absolute を true にすると強制的にindex番のスレッドにぶら下げます.
    /// </summary>
    public void RequestWork(Job job, int index = 0, bool absorute = false)
    {
        // Example: with thread_max 2, an index of 5 is clamped to 1.
        if (index >= thread_max)
        {
            index = thread_max - 1;
        }

        if (!absorute)
        {
            int i = 0;
            // Workers are scanned in pool order and the first one with an empty queue is picked; a
            // worker that is running a job is not idle, because the job stays queued until it
            // finishes.
            foreach (ThreadControl thread in m_Threads)
            {
                if (thread.IsStop)
                {
                    m_Threads[i].RequestWork(job);
                    UnityEngine.Debug.Log("request job. " + job.Name + " > " + i);
                    return;
                }
                i++;
            }
        }

        // Reached when absorute is true or every worker is busy; the job then waits behind the
        // jobs already queued on that worker.
        m_Threads[index].RequestWork(job);
        UnityEngine.Debug.Log("request job. " + job.Name + " > " + index);
        return;
    }

    /// <summary>
    /// スレッドコントロールクラスです.
    /// </summary>
    private class ThreadControl
    {
        private int m_index = 0;
        private Thread m_thread = null;
        private AutoResetEvent m_event = null;
        private List<Job> m_JobList = null;
        private UnityEngine.Object m_SyncObj = null;

        public ThreadControl(int index)
        {
            m_index = index;
            m_SyncObj = new UnityEngine.Object();
            m_JobList = new List<Job>();
            m_thread = new Thread(threadWork);
            // Starting in the signalled state lets the first WaitOne pass at once; after that,
            // each Set from RequestWork wakes the loop, and the event resets itself.
            m_event = new AutoResetEvent(true);

            m_thread.IsBackground = true;
			m_thread.Priority = System.Threading.ThreadPriority.BelowNormal;

            m_thread.Start();
        }

        public void Abort()
        {
            m_thread.Abort();
            m_event.Reset();
        }

        ~ThreadControl()
        {
            Abort();
        }

        /// <summary>
        /// スレッド作業用メソッド
        /// </summary>
        private void threadWork()
        {
            while (true)
            {
                if (m_JobList.Count > 0 )
                {
                    Job job;
                    lock (m_SyncObj)
                    {
                        // The job is read here but not removed, so IsStop stays false while it
                        // runs.
                        job = m_JobList[0];
                    }
                    if (!job.IsEnd)
                    {
                        UnityEngine.Debug.Log("<color=magenta>thread("+m_index+") " + job.Name + " start.</color>");
                        try
                        {
                            job.Work();
                        }
                        catch (Exception e)
                        {
                            // Exceptions are logged so that one failing job does not end the
                            // worker loop; IsEnd and the callback still follow.
                            UnityEngine.Debug.LogException(e);
                        }
                        job.IsEnd = true;
                        if (job.Callback != null)
                        {
                            job.Callback(job);
                        }

                        UnityEngine.Debug.Log("<color=magenta>thread(" + m_index + ") " + job.Name + " finish.</color>");
                        lock (m_SyncObj)
                        {
                            m_JobList.Remove(job);
                            job = null;
                        }
                    }
                    else
                    {
                        lock (m_SyncObj)
                        {
                            m_JobList.Remove(job);
                        }
                    }
                }
                else
                {
                    m_event.WaitOne();
                }
            }
        }


        /// <summary>
        /// スレッドへの作業を依頼します.
        /// </summary>
        public void RequestWork(Job job)
        {
            lock (m_SyncObj)
            {
                // Resetting IsEnd lets a finished job object be queued again.
                job.IsEnd = false;
                m_JobList.Add(job);
                m_event.Set();
            }
        }


        /// <summary>
        /// スレッドが作業中か否かを取得します.
        /// </summary>
        public bool IsStop
        {
            get
            {
                bool ret = false;
                lock (m_SyncObj)
                {
                    ret = (m_JobList.Count == 0);
                }
                return ret;
            }
        }
    }
}
