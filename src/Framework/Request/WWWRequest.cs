/*
 * Downloads a URL with the WWW class, which starts as soon as it is constructed. Execute is polled
 * by RequestManager.Update. A non-empty error leads to Retry, and so does progress stalled past
 * setting.timeOutLimit. A finished download becomes a Buffer holding text, bytes, a texture and,
 * for .ogg or .mp3 URLs, an audio clip. Retry disposes the current WWW and builds a new one until
 * tryCount is used up, then calls OnFailed.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Framework.Logger;

namespace Framework.Request
{
    public sealed class WWWRequest : RequestBase
    {
        WWW www;

        public WWWRequest(RequestSetting setting, Callback<Buffer> onComplete)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.onComplete = onComplete;
        }

        public WWWRequest(RequestSetting setting, Callback<Buffer> onComplete, Callback onFailed)
        {
            currTime = 0f;
            currTryCount = 0;
            this.setting = setting;
            this.onComplete = onComplete;
            this.onFailed = onFailed;
        }

        public override float progress { get { return www.progress; } set { } }

        public override bool timeOut { get { return currTime >= setting.timeOutLimit; } set { } }

        // impl

        public override void Request()
        {
            // Constructing WWW starts the transfer, so there is no separate send call.
            www = new WWW(setting.url);
        }

        public override void Execute()
        {
            // Any reported error is retried with no status-code check, so a failing URL ends only
            // once tryCount runs out.
            if (!String.IsNullOrEmpty(www.error))
            {
                Debugger.LogError("www.error " + www.error + " url " + setting.url);
                Retry();
                return;
            }

            if (!www.isDone)
            {
                // Stall detection: currTime grows only while progress is unchanged, and it resets
                // when progress moves and on each retry.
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
                string text = www.text;
                byte[] bytes = www.bytes;
                // The texture is read for every response, whatever its content; the audio clip is
                // read only when isAudio matches the URL's extension.
                Texture2D texture = www.texture;
                AudioClip audioClip = null;
                if (setting.isAudio)
                {
                     audioClip = www.GetAudioClip();
                }
            
                Buffer buffer = new Buffer(text, bytes, texture, audioClip);
                OnComplete(buffer);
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
            if(www == null)
                return;
            www.Dispose();
            www = null;
        }

        public override void Retry()
        {
            Dispose();
            currTime = 0f;
            preProgress = 0f;
            // tryCount 3 gives four attempts: the first, then retries at currTryCount 0, 1 and 2;
            // -1 never stops.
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
