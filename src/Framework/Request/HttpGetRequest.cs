/*
 * Performs one HTTP GET through UnityWebRequest. Request starts the transfer, then Execute is
 * polled each time RequestManager.Update runs until the request finishes or gives up. Execute
 * retries on a network error, or when download progress stays unchanged for setting.timeOutLimit
 * seconds of accumulated frame time. A finished response with code 200 becomes a Buffer of text
 * and bytes, and any other code goes straight to OnFailed. Retry disposes the live request before
 * starting a fresh one, while currTime, preProgress and currTryCount carry the attempt state
 * between polls.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Framework.Logger;

namespace Framework.Request
{
    public sealed class HttpGetRequest : RequestBase
    {
        UnityWebRequest unityWebRequest;

        public HttpGetRequest(RequestSetting setting, Callback<Buffer> onComplete)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.onComplete = onComplete;
        }

        public HttpGetRequest(RequestSetting setting, Callback<Buffer> onComplete, Callback onFailed)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.onComplete = onComplete;
            this.onFailed = onFailed;
        }

        /// <summary>
        /// Reads the live request, so it is only meaningful between Request and Dispose.
        /// </summary>
        public override float progress { get { return unityWebRequest.downloadProgress; } set { } }

        public override bool timeOut { get { return currTime >= setting.timeOutLimit; } set { } }

        // impl

        public override void Request()
        {
            unityWebRequest = new UnityWebRequest(setting.url, "GET");
            unityWebRequest.downloadHandler = new DownloadHandlerBuffer();
            // The handlers are released with the request, so the Dispose inside Retry frees them
            // too.
            unityWebRequest.disposeDownloadHandlerOnDispose = true;
            unityWebRequest.disposeUploadHandlerOnDispose = true;
            unityWebRequest.Send();
        }

        public override void Execute()
        {
            // Only transport errors retry here; an HTTP error status is handled below as a plain
            // failure.
            if (unityWebRequest.isNetworkError)
            {
                Debugger.LogError("unityWebRequest.error " + unityWebRequest.error);
                Retry();
                return;
            }

            if (!unityWebRequest.isDone)
            {
                // A poll with unchanged progress counts as stalled, and any movement resets the
                // stall timer.
                progressPause = progress == preProgress ? true : false;

                if (progressPause)
                {
                    currTime += Time.deltaTime;
                    if (timeOut)
                    {
                        Retry();
                        return;
                    }
                }
                else
                {
                    currTime = 0f;
                }

                preProgress = progress;
            }
            else
            {
                // Only 200 is success, so a 404 or even a 204 calls OnFailed with no retry.
                if (unityWebRequest.responseCode != 200)
                {
                    Debugger.LogError("UnityWebRequest error responseCode " + unityWebRequest.responseCode + " url " + setting.url);
                    OnFailed();
                }
                else
                {
                    string text = unityWebRequest.downloadHandler.text;
                    byte[] bytes = unityWebRequest.downloadHandler.data;
                    Buffer buffer = new Buffer(text, bytes);
                    OnComplete(buffer);
                }
            }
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
            if(unityWebRequest == null)
                return;
            unityWebRequest.Dispose();
            unityWebRequest = null;
        }

        public override void Retry()
        {
            Dispose();
            currTime = 0f;
            preProgress = 0f;
            // With tryCount 3 the check passes for currTryCount 0, 1 and 2, giving four attempts
            // in all before OnFailed; -1 retries without limit.
            if (currTryCount < setting.tryCount || setting.tryCount == -1)
            {
                currTryCount++;
                Request();
            }
            else
            {
                OnFailed();
            }
        }
    }
}
