/*
 * Queues, throttles and tracks load requests of every kind. AddRequest puts a new request into
 * waits, or into repeats keyed by URL when that request is already waiting or running, and also
 * records it under its tag in all. Update moves requests from the front of waits into runings
 * while fewer than runingsLimit are running and calls Request on each. It then polls the Execute
 * of every running request. OnRequestComplete fans a result out to the repeats for its URL and
 * drops the request from runings, and Dispose(tag) cancels everything filed under a tag.
 */
using System;
using System.Collections.Generic;
using Framework.Logger;

namespace Framework.Request
{
    public class RequestManager
    {
        /// <summary>
        /// Shared instance; the public constructor still allows separate managers with their own
        /// queues.
        /// </summary>
        public static readonly RequestManager instance = new RequestManager();

        List<RequestBase> waits;
        List<RequestBase> runings;
        /// <summary>
        /// Duplicate additions, keyed by URL, are answered from the result of the request already
        /// in flight.
        /// </summary>
        Dictionary<string, List<RequestBase>> repeats;
        /// <summary>
        /// Every added request, duplicates included, is grouped by tag so Dispose(tag) can find it.
        /// </summary>
        Dictionary<string, List<RequestBase>> all;

        /// <summary>
        /// Cap on requests in runings, 10 by default; with 10 running, nothing leaves waits until
        /// one is removed.
        /// </summary>
        public int runingsLimit;

        public RequestManager()
        {
            runingsLimit = 10;
            waits = new List<RequestBase>();
            runings = new List<RequestBase>();
            repeats = new Dictionary<string, List<RequestBase>>();
            all = new Dictionary<string, List<RequestBase>>();
        }

        private bool lessThenLimit
        {
            get
            {
                return runings.Count < runingsLimit;
            }
        }

        public void Update()
        {
            // Requests leave waits in order: with 8 running and 5 waiting, the first two start and
            // three stay queued.
            while (waits.Count > 0 && lessThenLimit)
            {
                RequestBase request = waits[0];
                runings.Add(request);
                request.Request();
                waits.Remove(request);
            }

            for (int i = 0; i < runings.Count; i++)
            {
                runings[i].Execute();
            }
        }

        public void AddRequest(RequestBase req)
        {
            // A request already in waits or runings is not run again; its callbacks wait in
            // repeats for the in-flight result.
            if (waits.Contains(req) || runings.Contains(req))
            {
                AddToRepeats(req);
            }
            else
            {
                waits.Add(req);
            }
            AddToAll(req);
        }

        private void AddToRepeats(RequestBase req)
        {
            string url = req.setting.url;
            if (!repeats.ContainsKey(url))
            {
                repeats.Add(url, new List<RequestBase>());
            }
            List<RequestBase> list = repeats[url];
            list.Add(req);
        }

        private void AddToAll(RequestBase req)
        {
            string tag = req.setting.tag;
            if (!all.ContainsKey(tag))
            {
                all.Add(tag, new List<RequestBase>());
            }
            List<RequestBase> list = all[tag];
            list.Add(req);
        }

        public void AddSyncLoadRequest(string url,string tag, Callback<Buffer> onComplete, Callback onFailed)
        {
            RequestSetting setting = new RequestSetting()
            {
                tag = tag,
                url = url,
                type = RequestType.SyncLoad,
            };

            // The settings keep the constructor defaults of tryCount 3 and timeOutLimit 5f, which
            // the synchronous loader does not read.
            SyncLoadRequest syncLoadRequest = new SyncLoadRequest(setting, onComplete, onFailed);
            AddRequest(syncLoadRequest);
        }

        public void AddThreadLoadRequest(string url,string tag, Callback<Buffer> onComplete, Callback onFailed)
        {
            RequestSetting setting = new RequestSetting()
            {
                tag = tag,
                url = url,
                type = RequestType.ThreadLoad,
            };

            ThreadLoadRequest request = new ThreadLoadRequest(setting, onComplete, onFailed);
            AddRequest(request);
        }

        public void AddWWWRequest(string url,string tag, Callback<Buffer> onComplete, Callback onFailed)
        {
            // type is left unset here, unlike in the other factory methods.
            RequestSetting setting = new RequestSetting()
            {
                tag = tag,
                url = url,
                tryCount = 3,
                timeOutLimit = 5f
            };

            WWWRequest request = new WWWRequest(setting, onComplete, onFailed);
            AddRequest(request);
        }

        public void AddHttpGetRequest(string url, string tag, Callback<Buffer> onComplete, Callback onFailed)
        {
            RequestSetting setting = new RequestSetting()
            {
                tag = tag,
                url = url,
                type = RequestType.HttpGET,
                tryCount = 3,
                timeOutLimit = 5f
            };

            HttpGetRequest request = new HttpGetRequest(setting, onComplete, onFailed);
            AddRequest(request);
        }

        public void AddHttpPostRequest(string url, string tag, Callback<Buffer> onComplete, Callback onFailed, byte[] data)
        {
            RequestSetting setting = new RequestSetting()
            {
                tag = tag,
                url = url,
                type = RequestType.HttpPOST,
                tryCount = 3,
                timeOutLimit = 5f
            };

            HttpPostRequest request = new HttpPostRequest(setting, onComplete, onFailed, data);
            AddRequest(request);
        }

        /// <summary>
        /// To ExecuteRepeats a null buffer means failure; this method calls only the repeats'
        /// callbacks, not those of req itself.
        /// </summary>
        public void OnRequestComplete(RequestBase req, Buffer buffer)
        {
            ExecuteRepeats(req.setting.url, buffer);
            runings.Remove(req);
        }

        private void ExecuteRepeats(string url, Buffer buffer)
        {
            if (!repeats.ContainsKey(url))
            {
                return;
            }
            List<RequestBase> list = repeats[url];
            // Example: with two repeats for a URL and a non-null buffer, both get
            // onComplete(buffer); with null each gets onFailed instead, and a missing callback is
            // skipped.
            for (int i = 0; i < list.Count; i++)
            {
                if (buffer != null && list[i].onComplete != null)
                {
                    list[i].onComplete(buffer);
                }
                else if (buffer == null && list[i].onFailed != null)
                {
                    list[i].onFailed();
                }
            }
            // The entry is cleared and removed, so later requests for the URL start a fresh
            // repeats list.
            list.Clear();
            repeats.Remove(url);
        }

        /// <summary>
        /// Cancels every request filed under tag: it disposes each one, discards repeats sharing
        /// its URL, and removes it from runings and waits. An unknown tag does nothing, and a null
        /// tag throws from ContainsKey.
        /// </summary>
        public void Dispose(string tag,bool canRemove = true)
        {
            if (!all.ContainsKey(tag))
            {
                return;
            }
                

            List<RequestBase> list = all[tag];
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // Repeats are dropped by URL, so duplicates filed under another tag for the same
                // URL are discarded too.
                string url = list[i].setting.url;
                if (repeats.ContainsKey(url))
                {
                    repeats[url].Clear();
                    repeats.Remove(url);
                }

                list[i].Dispose();
            }

            list.Clear();
            // Dispose() passes false, because removing a key from all while enumerating it would
            // break the enumerator; it clears all afterwards.
            if (canRemove)
            {
                all.Remove(tag);
            }
                

            // The loop runs backwards so Remove does not shift entries not yet visited.
            for (int i = runings.Count - 1; i >= 0; i--)
            {
                RequestBase request = runings[i];
                if (tag.Equals(request.setting.tag))
                {
                    runings.Remove(request);
                }
            }

            for (int i = waits.Count - 1; i >= 0; i--)
            {
                RequestBase wait = waits[i];
                if (tag.Equals(wait.setting.tag))
                {
                    waits.Remove(wait);
                }
            }
        }

        /// <summary>
        /// Disposes each tag without removing it during enumeration, then empties all four
        /// collections.
        /// </summary>
        public void Dispose()
        {
            Dictionary<string, List<RequestBase>>.Enumerator iter = all.GetEnumerator();
            while (iter.MoveNext())
            {
                string tag = iter.Current.Key;
                Dispose(tag, false);
            }
            all.Clear();
            waits.Clear();
            runings.Clear();
            repeats.Clear();
        }
    }
}
