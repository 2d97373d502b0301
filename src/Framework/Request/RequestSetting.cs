/*
 * Per-request options read by the request classes and RequestManager: tag, URL, kind, retry limit
 * and stall timeout.
 */
namespace Framework.Request
{
    public class RequestSetting
    {
        public string tag;
        public string url;
        public RequestType type;
        public int tryCount;
        public float timeOutLimit;

        public RequestSetting()
        {
            // Defaults are three retries and five seconds of stalled progress; to the HTTP and WWW
            // requests a tryCount of -1 means unlimited.
            tryCount = 3;
            timeOutLimit = 5f;
        }

        public bool isAudio
        {
            get
            {
                // Takes the text after the last dot, ignoring case, so "clip.MP3" yields "mp3" and
                // true.
                string[] paths = url.Split('.');
                string tailName = paths[paths.Length - 1].ToLower();
                if (tailName.Equals("ogg") || tailName.Equals("mp3"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
