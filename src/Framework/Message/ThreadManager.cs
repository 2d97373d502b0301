using System.Collections.Generic;

namespace Framework.Message
{
    /// <summary>
    /// A call made on a worker thread to be run on the main thread, keyed by what it answers (a url).
    /// </summary>
    public class ThreadCallback
    {
        public string key;
        public Callback callback;

        public ThreadCallback(string key, Callback callback)
        {
            this.key = key;
            this.callback = callback;
        }
    }

    /// <summary>
    /// Queue of ThreadCallbacks from any thread; Update (called each frame by GameManager) runs them in order.
    /// </summary>
    public class ThreadManager
    {
        public static readonly ThreadManager Instance = new ThreadManager();

        private Queue<ThreadCallback> callbacks = new Queue<ThreadCallback>();

        public void Add(ThreadCallback callback)
        {
            lock (callbacks)
            {
                callbacks.Enqueue(callback);
            }
        }

        public void Update()
        {
            while (true)
            {
                ThreadCallback next;
                lock (callbacks)
                {
                    if (callbacks.Count == 0)
                    {
                        return;
                    }
                    next = callbacks.Dequeue();
                }
                next.callback();
            }
        }
    }
}
