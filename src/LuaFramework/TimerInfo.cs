/*
 * Stores the settings and runtime flags for one timer whose callback is a LuaFunction. The
 * three-argument constructor sets interval, repeat count and callback, stamps lastTime with
 * Time.time and clears delete, leaving tick, stop and startTime at their defaults.
 */
using UnityEngine;
using LuaInterface;

namespace LuaFramework {
    /// <summary>
    /// TimerInfo
    /// </summary>
    public class TimerInfo {

        public long tick;
        public bool stop;
        public bool delete;
        public LuaFunction TimerUpdate;
        public float interval;
        public int repeat;
        public float startTime;
        public float lastTime;      //上一次执行时间

        public bool IgnoreTimeScale = false;

        public TimerInfo() {
        }

        public TimerInfo(LuaFunction func,float interval, int repeat) {
            this.interval = interval;
            this.repeat = repeat;
            TimerUpdate = func;
            lastTime = Time.time;
            delete = false;
        }



    }
}
