/*
 * Performs one HTTP POST through UnityWebRequest, sending data as the raw body, with the same
 * polling, stall timeout and retry cycle as the GET request. Execute runs once per
 * RequestManager.Update. A network error, or setting.timeOutLimit seconds of unchanged download
 * progress, leads to Retry, which disposes the request and resends until tryCount is used up. A
 * finished 200 response becomes a text-only Buffer, and any other status calls OnFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Framework.Logger;


namespace Framework.Request
{
    public sealed class HttpPostRequest : RequestBase
    {
        /// <summary>
        /// The body bytes are kept for the life of the request, so every retry resends the same
        /// payload.
        /// </summary>
        byte[] data;
        UnityWebRequest unityWebRequest;

        public HttpPostRequest(RequestSetting setting, Callback<Buffer> onComplete, byte[] data)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.data = data;
            this.onComplete = onComplete;
        }

        public HttpPostRequest(RequestSetting setting, Callback<Buffer> onComplete, Callback onFailed, byte[] data)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.data = data;
            this.onComplete = onComplete;
            this.onFailed = onFailed;
        }

        public override float progress { get { return unityWebRequest.downloadProgress; } set { } }

        public override bool timeOut { get { return currTime >= setting.timeOutLimit; } set { } }

        // impl

        public override void Request()
        {
            unityWebRequest = new UnityWebRequest(setting.url, "POST");
            unityWebRequest.downloadHandler = new DownloadHandlerBuffer();
            // Each attempt builds a new raw upload handler from the same data array.
            unityWebRequest.uploadHandler = new UploadHandlerRaw(data);
            unityWebRequest.disposeDownloadHandlerOnDispose = true;
            unityWebRequest.disposeUploadHandlerOnDispose = true;
            unityWebRequest.Send();
        }

        public override void Execute()
        {
            if (unityWebRequest.isNetworkError)
            {
                Debugger.LogError("unityWebRequest.error " + unityWebRequest.error);
                Retry();
                return;
            }

            if (!unityWebRequest.isDone)
            {
                // Stall check: currTime accumulates only across polls where progress has not
                // moved.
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
                // Any status other than 200 fails at once; retries are reserved for network errors
                // and stalls.
                if (unityWebRequest.responseCode != 200)
                {
                    Debugger.LogError("UnityWebRequest error responseCode" + unityWebRequest.responseCode);
                    OnFailed();
                }
                else
                {
                    string text = unityWebRequest.downloadHandler.text;
                    // Unlike the GET request, the success Buffer carries only the response text.
                    Buffer buffer = new Buffer(text);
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
            if (unityWebRequest == null)
                return;
            unityWebRequest.Dispose();
            unityWebRequest = null;
        }

        public override void Retry()
        {
            Dispose();
            currTime = 0f;
            preProgress = 0f;
            // With tryCount 3, currTryCount can climb to 3, so there are four attempts in all; -1
            // never stops retrying.
            if (currTryCount < setting.tryCount || setting.tryCount == -1)
            {
                currTryCount++;
                // This logs through LogError on every retry, so a retry shows as an error even
                // when a later attempt succeeds.
                Debugger.LogError( " currTryCount " + currTryCount);
                Request();
            }
            else
            {
                OnFailed();
            }
        }
    }
}
