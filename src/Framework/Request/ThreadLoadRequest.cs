/*
 * Reads a whole file on a background thread so that Request returns at once. The worker reads
 * setting.url as a file path and queues the result, or the failure, to ThreadManager as a
 * ThreadCallback tagged with the URL. OnComplete or OnFailed runs when that callback is executed.
 * Dispose sets disposed and aborts the thread, and the flag makes both callbacks do nothing if
 * they arrive afterwards.
 */
using System;
using System.IO;
using System.Threading;
using Framework.Logger;
using Framework.Message;
using UnityEngine;


namespace Framework.Request
{
    public sealed class ThreadLoadRequest : RequestBase
    {
        Thread thread;

        /// <summary>
        /// Set only by Dispose and never cleared, so a disposed request cannot report again.
        /// </summary>
        bool disposed;

        public ThreadLoadRequest(RequestSetting setting, Callback<Buffer> onComplete, Callback onFailed)
        {
            this.setting = setting;
            this.onComplete = onComplete;
            this.onFailed = onFailed;
            disposed = false;
        }

        public override void Request()
        {
            string bPath = string.Empty;
            switch (AppSetting.platform)
            {
                case Platform.UNITY_EDITOR:
                case Platform.UNITY_STANDALONE_WIN:
                    bPath = "file:///" + setting.url;
                    break;
                case Platform.UNITY_ANDROID:
                case Platform.UNITY_IPHONE:
                    bPath = setting.url;
                    break;
                default:
                    break;
            }

            // The catch covers creating and starting the thread. The file read itself runs later
            // on the worker, whose own catch hands a failed read to OnFailed on the main thread.
            try
            {
                thread = new Thread(delegate () {
                    try
                    {
                        using (System.IO.Stream s = System.IO.File.OpenRead(setting.url))
                        {
                            byte[] bytes = new byte[s.Length];
                            s.Read(bytes, 0, (int)s.Length);
                            s.Close();
                            // The closure captures the read bytes, and the Buffer is built only
                            // when ThreadManager runs the callback.
                            ThreadManager.Instance.Add(new ThreadCallback(setting.url,()=> {
                                OnComplete(new Buffer(bytes));
                            }
                            ));
                        }
                    }
                    catch (System.Exception)
                    {
                        // The exception is dropped here without logging; only the failure callback
                        // is queued.
                        ThreadManager.Instance.Add(new ThreadCallback(setting.url, OnFailed));
                    }
                });
                // A background thread does not keep the process alive on exit.
                thread.IsBackground = true;
                thread.Start();
            }
            catch (System.Exception ex)
            {
                Debugger.LogError("SyncLoadRequest ex " + ex);
                OnFailed();
            }
        }

        /// <summary>
        /// There is nothing to poll, since completion arrives through ThreadManager, and no retry
        /// is attempted.
        /// </summary>
        public override void Execute()
        {
            
        }


        public override void Retry()
        {
            
        }

        public override void OnComplete(Buffer buffer)
        {
            if (disposed)
            {
                return;
            }
            base.OnComplete(buffer);
        }

        public override void OnFailed()
        {
            // Likewise a failure that arrives after Dispose.
            if (disposed)
            {
                return;
            }
            base.OnFailed();
        }

        public override void Dispose()
        {
            // The flag is set before Abort so that a callback already queued is ignored.
            disposed = true;
            if(thread!=null)
            {
                thread.Abort();     
            }
        }
    }
}
