/*
 * Every Update subtracts deltaTime from each event's wait. When wait reaches zero or less, the
 * event fires at most once that frame and gets interval added back. It is dropped once repeat is
 * used up, so a repeat of 1 or less fires once.
 */
using System.Collections.Generic;

namespace Framework.Helper
{
    /// <summary>
    /// Timed calls by key: the first after delay seconds, then every interval seconds, repeat times in
    /// all. Update (called each frame by GameManager) advances them.
    /// </summary>
    public static class Timer
    {
        class TimerEvent
        {
            public float wait;
            public int repeat;
            public float interval;
            public Callback callback;
        }

        static Dictionary<string, TimerEvent> events = new Dictionary<string, TimerEvent>();

        public static void AddTimerEvent(string key, float delay, int repeat, float interval, Callback callback)
        {
            events[key] = new TimerEvent { wait = delay, repeat = repeat, interval = interval, callback = callback };
        }

        public static void RemoveTimerEvent(string key)
        {
            events.Remove(key);
        }

        public static void Update(float deltaTime)
        {
            // Runs over a copy so callbacks can add or remove events; the lookup and reference
            // check skip any event removed or replaced earlier in this pass.
            foreach (KeyValuePair<string, TimerEvent> e in new List<KeyValuePair<string, TimerEvent>>(events))
            {
                TimerEvent t;
                if (!events.TryGetValue(e.Key, out t) || t != e.Value || (t.wait -= deltaTime) > 0)
                {
                    continue;
                }
                // Keeps the overshoot: a wait of -0.02 with interval 1 leaves 0.98. Removal
                // happens before the callback, so a callback that re-adds its own key keeps the
                // new event.
                t.wait += t.interval;
                if (--t.repeat <= 0)
                {
                    events.Remove(e.Key);
                }
                t.callback();
            }
        }
    }
}
