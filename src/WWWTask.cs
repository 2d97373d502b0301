/*
 * Wraps a Unity WWW request as a LoadTask that is polled through Update, retried on error or
 * stall, and finished by converting the response into the requested resource type. Load starts or
 * restarts the request and resets the progress timer. Update finishes the task on success and
 * calls Retry on an error or when progress has not changed for TIME_OUT seconds. Retry spends one
 * of the retryCount attempts, or finishes the task with its error once none are left.
 */
using System;
using UnityEngine;

public class WWWTask : LoadTask {
    /// <summary>
    /// Seconds without any change in progress before a request counts as stalled.
    /// </summary>
    public static float TIME_OUT = 5f;

    public string url;
    public LoadPriority priority;
    public WWW www;

    private float m_LastTime;
    private float m_Progress;

    protected string m_Error;
    protected bool m_IsDone;

    public override float progress { get { return m_Progress; } }
    public override string error { get { return m_Error; } }
    public override bool isDone { get { return m_IsDone; } }
    public int retryCount {
        get;
        set;
    }

    public void Load() {
        DestroyWWW();
        m_LastTime = Time.time;
        m_Progress = 0;
        m_Error = string.Empty;
        m_IsDone = false;
        www = new WWW(url);
    }

    /// <summary>
    /// Returns false once no attempts remain. OnFinish then records "Time Out" if the request was
    /// still running, or otherwise the request's own error.
    /// </summary>
    public virtual bool Retry() {
        if (this.retryCount <= 0) {
            this.OnFinish();
            return false;
        } else {
            this.retryCount--;
            this.Load();
        }
        return true;
    }

    public override void Update() {
        if (www == null) return;
        if (www.isDone) {
            if (string.IsNullOrEmpty(www.error)) {
                OnFinish();
            } else {
                Retry();
            }
        } else {
            // Any change in progress restarts the stall timer, so a slow but moving download never
            // times out.
            if (m_Progress != www.progress) {
                m_Progress = www.progress;
                m_LastTime = Time.time;
            } else if (Time.time - m_LastTime > TIME_OUT) {
                Retry();
            }
        }
    }

    protected override void OnFinish() {
        m_IsDone = true;
        if (www.isDone) {
            m_Error = www.error;
        } else {
            m_Error = "Time Out";
        }
        if (string.IsNullOrEmpty(error)) {
            // Only byte[], string, Texture, AudioClip and AssetBundle are converted; any other
            // type finishes with no error but does not set resource.
            if (resourceType == typeof(byte[])) {
                resource = www.bytes;
            } else if (resourceType == typeof(string)) {
                resource = www.text;
            } else if (resourceType == typeof(Texture)) {
                resource = www.texture;
            } else if (resourceType == typeof(AudioClip)) {
                resource = www.GetAudioClip();
            } else if (resourceType == typeof(AssetBundle)) {
                resource = www.assetBundle;
            }
        } else {
            resource = null;
        }
        DestroyWWW();
        base.OnFinish();
    }

    public override void Destroy() {
        DestroyWWW();
        base.Destroy();
    }

    public void DestroyWWW() {
        if (www != null) {
            www.Dispose();
            www = null;
        }
    }

    /// <summary>
    /// Completes the task with a ready-made resource and skips the request; a null resource is
    /// ignored and leaves the task unchanged.
    /// </summary>
    public void SetDone(object resource, Type resourceType) {
        if (resource == null) return;
        m_IsDone = true;
        m_Error = string.Empty;
        this.resource = resource;
        this.resourceType = resourceType;
        DestroyWWW();
        base.OnFinish();
    }
}
