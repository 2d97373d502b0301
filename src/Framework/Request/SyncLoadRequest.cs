/*
 * Reads a whole file synchronously inside Request and reports through OnComplete or OnFailed
 * before Request returns. Execute, Retry and Dispose have nothing to do, so this request kind has
 * no polling, timeout or retry.
 */
using System;
using Framework.Logger;
using Framework.Message;
using UnityEngine;

namespace Framework.Request
{
    public sealed class SyncLoadRequest : RequestBase
    {
        public SyncLoadRequest(RequestSetting setting, Callback<Buffer> onComplete, Callback onFailed)
        {
            this.setting = setting;
            this.onComplete = onComplete;
            this.onFailed = onFailed;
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

            try
            {
                // setting.url is opened directly as a file-system path, and the bytes become a
                // bytes-only Buffer.
                using (System.IO.Stream s = System.IO.File.OpenRead(setting.url))
                {
                    byte[] bytes = new byte[s.Length];
                    s.Read(bytes, 0, (int)s.Length);
                    s.Close();

                    OnComplete(new Buffer(bytes));
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, such as a missing or locked file, is logged and reported as a
                // single failure with no retry.
                Debugger.LogError("SyncLoadRequest ex " + ex);
                OnFailed();
            }
        }

        /// <summary>
        /// No work is pending after Request, so each poll from RequestManager.Update is a no-op.
        /// </summary>
        public override void Execute()
        {
            
        }


        public override void Retry()
        {
            
        }

        public override void OnComplete(Buffer buffer)
        {
            base.OnComplete(buffer);
        }

        public override void OnFailed()
        {
            base.OnFailed();
        }

        public override void Dispose()
        {
            
        }
    }
}
