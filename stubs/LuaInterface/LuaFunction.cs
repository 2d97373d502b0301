// Stand-in for ToLua's references to Lua values (LuaBaseRef, LuaFunction, LuaTable), the Lua-backed delegate target
// (LuaDelegate) and the small ToLua types the wraps name (LuaByteBuffer, LuaException, LuaOut, LuaCSFunction,
// MonoPInvokeCallbackAttribute, LuaMisc). Calls run synchronously on the state's main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string msg, Exception inner = null) : base(msg, inner)
        {
        }
    }

    public class LuaOut<T>
    {
    }

    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buf)
        {
            buffer = buf;
        }
    }

    public static class LuaMisc
    {
        public static string GetTypeName(Type t)
        {
            if (t.IsArray)
            {
                return GetTypeName(t.GetElementType()) + "[]";
            }
            string n = (t.IsGenericType ? t.GetGenericTypeDefinition() : t).FullName ?? t.Name;
            n = n.Replace('+', '.');
            return t.IsGenericType ? n.Substring(0, n.IndexOf('`')) + "<" + string.Join(", ", t.GetGenericArguments().Select(GetTypeName)) + ">" : n;
        }
    }

    public class LuaBaseRef : IDisposable
    {
        public int reference;
        internal int count = 1;
        protected readonly LuaState luaState;

        internal LuaBaseRef(int r, LuaState state)
        {
            reference = r;
            luaState = state;
        }

        public LuaState GetLuaState() => luaState;

        internal Lua L
        {
            get
            {
                if (reference <= 0 || luaState.lua == null)
                {
                    throw new LuaException("the Lua reference is disposed");
                }
                return luaState.lua;
            }
        }

        public virtual void Dispose()
        {
            if (reference > 0 && --count == 0)
            {
                luaState.Unref(this);
                reference = -1;
            }
        }
    }

    /// <summary>
    /// This stub has only object-array calls and the BeginPCall, Push, PCall, EndPCall steps, while
    /// ToLua's LuaFunction also has typed Call and Invoke overloads and result readers such as
    /// CheckNumber.
    /// </summary>
    public class LuaFunction : LuaBaseRef
    {
        readonly Stack<int> tops = new Stack<int>();
        int next;

        internal LuaFunction(int r, LuaState state) : base(r, state)
        {
        }

        public void BeginPCall()
        {
            var l = L;
            tops.Push(l.GetTop());
            l.RawGetInteger(LuaState.Reg, luaState.tbRef);
            l.RawGetInteger(LuaState.Reg, reference);
        }

        public void Push(object o) => luaState.Push(L, o);

        public void PCall()
        {
            var l = L;
            int b = tops.Peek();
            if (l.PCall(l.GetTop() - b - 2, -1, b + 1) != LuaStatus.OK)
            {
                string m = LuaState.Str(l, -1) ?? "error object is not a string";
                l.SetTop(tops.Pop());
                throw new LuaException(m);
            }
            next = b + 2;
        }

        public void EndPCall()
        {
            if (tops.Count > 0 && luaState.lua != null)
            {
                luaState.lua.SetTop(tops.Pop());
            }
        }

        object[] Run(object[] args, bool results)
        {
            var l = L; // kept from before the call: the function may dispose its own reference
            BeginPCall();
            foreach (var a in args ?? new object[0])
            {
                Push(a);
            }
            PCall();
            var r = new object[results ? l.GetTop() - next + 1 : 0];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = luaState.ToObj(l, next + i);
            }
            EndPCall();
            return r;
        }

        public object[] LazyCall(params object[] args) => Run(args, true);

        public void Call(params object[] args) => Run(args, false);
    }

    /// <summary>
    /// This stub only holds a reference and has none of ToLua's LuaTable accessors, such as its
    /// string and integer indexers.
    /// </summary>
    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int r, LuaState state) : base(r, state)
        {
        }
    }

    public class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;
        public MethodInfo method;

        public LuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        public LuaDelegate(LuaFunction func, LuaTable self)
        {
            this.func = func;
            this.self = self;
        }
    }
}
