/*
 * Base for requests: subclasses do the transfer, then finish through OnComplete or OnFailed. Each
 * of these runs the caller's callback once, reports the request to RequestManager and calls
 * Dispose. Equals matches requests by URL but treats POSTs as distinct.
 */
using UnityEngine;
using Framework.Logger;

namespace Framework.Request
{
    public abstract class RequestBase :System.IEquatable<RequestBase>
    {
        protected RequestBase(){}

        public RequestSetting setting { get; set; }

        public Callback<Buffer> onComplete { get; set; }
        public Callback onFailed { get; set; }

        public float currTime { get; set; }
        public int currTryCount { get; set; }

        public virtual float progress { get; set; }
        public virtual float preProgress { get; set; }
        public virtual bool progressPause { get; set; }
        public virtual bool timeOut { get; set; }

      
        public virtual void Request()
        {
        }

        public virtual void Execute()
        {

        }

        public virtual void Retry()
        {

        }


        public virtual void OnFailed()
        {
            if (onFailed != null)
            {
                onFailed();
                // Cleared after the call so a second OnFailed or OnComplete cannot run it again.
                onFailed = null;
            }
            Debugger.LogError("Request Error url " + setting.url);
            // Failure is reported to RequestManager with a null buffer.
            RequestManager.instance.OnRequestComplete(this, null);
            Dispose();
        }

        public virtual void OnComplete(Buffer buffer)
        {
            if (onComplete != null)
            {
                onComplete(buffer);
                // Cleared after the call so the completion callback runs at most once.
                onComplete = null;
            }
            RequestManager.instance.OnRequestComplete(this, buffer);
            Dispose();
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Same url; a POST carries its own body, so it equals only itself.
        /// </summary>
        public bool Equals(RequestBase other)
        {
            // && binds tighter than ||: two GET requests for the same url are equal, while a POST
            // equals only the same instance.
            return ReferenceEquals(this, other) || setting.url == other.setting.url
                && setting.type != RequestType.HttpPOST && other.setting.type != RequestType.HttpPOST;
        }
    }
}
