// Stand-in for ToLua's stack helpers that the generated wraps and DelegateFactory call (ToLua, TypeChecker, the
// TypeTraits/DelegateTraits/StackTraits registries and the LuaDLL entry points), written on KeraLua. Errors are C#
// exceptions; the wraps catch them and return LuaDLL.toluaL_exception, which hands Lua an error marker.
using System;
using System.Collections.Generic;
using System.Reflection;
using KeraLua;

namespace LuaInterface
{
    public static class ToLua
    {
        internal static readonly Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>> creators = new Dictionary<Type, Func<LuaFunction, LuaTable, bool, Delegate>>();

        static LuaState S(IntPtr L, out Lua l)
        {
            l = Lua.FromIntPtr(L);
            return LuaState.Get(L);
        }

        public static object ToObject(IntPtr L, int pos) => S(L, out var l).ToObj(l, pos);

        public static object ToVarObject(IntPtr L, int pos) => ToObject(L, pos);

        public static object CheckObject(IntPtr L, int pos, Type type) => S(L, out var l).Conv(l, pos, type);

        public static object CheckObject<T>(IntPtr L, int pos) => CheckObject(L, pos, typeof(T));

        public static Type CheckMonoType(IntPtr L, int pos) => (Type)CheckObject(L, pos, typeof(Type));

        public static byte[] CheckByteBuffer(IntPtr L, int pos) => (byte[])CheckObject(L, pos, typeof(byte[]));

        public static string[] ToStringArray(IntPtr L, int pos) => (string[])CheckObject(L, pos, typeof(string[]));

        public static T[] ToObjectArray<T>(IntPtr L, int pos) => (T[])CheckObject(L, pos, typeof(T[]));

        public static UnityEngine.Vector3 ToVector3(IntPtr L, int pos) => (UnityEngine.Vector3)CheckObject(L, pos, typeof(UnityEngine.Vector3));

        public static string ToString(IntPtr L, int pos) => LuaState.Str(Lua.FromIntPtr(L), pos);

        public static string CheckString(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            var t = l.Type(pos);
            if (t != LuaType.String && t != LuaType.Number && t != LuaType.Nil)
            {
                throw new LuaException(string.Format("bad argument #{0} (string expected, got {1})", pos, l.TypeName(t)));
            }
            return LuaState.Str(l, pos);
        }

        public static LuaFunction ToLuaFunction(IntPtr L, int pos) => Lua.FromIntPtr(L).Type(pos) == LuaType.Function ? (LuaFunction)ToObject(L, pos) : null;

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos) => (LuaFunction)CheckObject(L, pos, typeof(LuaFunction));

        public static Delegate CheckDelegate<T>(IntPtr L, int pos)
        {
            return Lua.FromIntPtr(L).Type(pos) == LuaType.Function ? MakeDelegate(typeof(T), ToLuaFunction(L, pos)) : (Delegate)CheckObject(L, pos, typeof(T));
        }

        internal static Delegate MakeDelegate(Type t, LuaFunction func)
        {
            var state = func.GetLuaState();
            var target = state.GetLuaDelegate(func);
            if (target != null && target.method != null && Delegate.CreateDelegate(t, target, target.method, false) is Delegate d)
            {
                return d;
            }
            if (!creators.TryGetValue(t, out var create))
            {
                throw new LuaException(string.Format("Delegate {0} not register", LuaMisc.GetTypeName(t)));
            }
            d = create(func, null, false);
            state.AddLuaDelegate(d.Target as LuaDelegate, func);
            return d;
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
            }
        }

        public static void Push(IntPtr L, object o) => S(L, out var l).Push(l, o);

        public static void PushObject(IntPtr L, object o) => Push(L, o);

        public static void PushSealed<T>(IntPtr L, T o) => Push(L, o);

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, ToObject(L, 1)?.ToString() ?? "null");
            return 1;
        }
    }

    public static class TypeChecker
    {
        internal static bool Fits(IntPtr L, int pos, Type t) => LuaState.Get(L).Fits(Lua.FromIntPtr(L), pos, t, true);

        public static bool CheckDelegateType(Type type, IntPtr L, int pos)
        {
            var t = Lua.FromIntPtr(L).Type(pos);
            return t == LuaType.Nil || t == LuaType.UserData && type.IsInstanceOfType(ToLua.ToObject(L, pos));
        }

        public static bool CheckEnumType(Type type, IntPtr L, int pos) => ToLua.ToObject(L, pos)?.GetType() == type;

        public static bool CheckTypes<T1>(IntPtr L, int pos) => TypeTraits<T1>.Check(L, pos);

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos) => CheckTypes<T1>(L, pos) && TypeTraits<T2>.Check(L, pos + 1);

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos) => CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2);

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos) => CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3);

        public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int pos) => CheckTypes<T1, T2, T3, T4>(L, pos) && TypeTraits<T5>.Check(L, pos + 4);
    }

    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = (L, pos) => TypeChecker.Fits(L, pos, typeof(T));

        public static void Init(Func<IntPtr, int, bool> check) => Check = check;
    }

    public static class DelegateTraits<T>
    {
        public static void Init(Func<LuaFunction, LuaTable, bool, T> create) => ToLua.creators[typeof(T)] = (f, s, b) => (Delegate)(object)create(f, s, b);
    }

    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push;
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr L) => Lua.FromIntPtr(L).GetTop();

        public static void lua_pushinteger(IntPtr L, long n) => Lua.FromIntPtr(L).PushInteger(n);

        /// <summary>
        /// Pushes a plain Lua integer, while tolua's tolua_pushint64 pushes its own int64 userdata,
        /// so Lua code sees 64-bit values as ordinary numbers here.
        /// </summary>
        public static void tolua_pushint64(IntPtr L, long n) => Lua.FromIntPtr(L).PushInteger(n);

        public static void lua_pushnumber(IntPtr L, double n) => Lua.FromIntPtr(L).PushNumber(n);

        public static void lua_pushboolean(IntPtr L, bool b) => Lua.FromIntPtr(L).PushBoolean(b);

        public static void lua_pushstring(IntPtr L, string s) => LuaState.PushStr(Lua.FromIntPtr(L), s);

        public static void lua_pushlightuserdata(IntPtr L, IntPtr p) => Lua.FromIntPtr(L).PushLightUserData(p);

        public static double lua_tonumber(IntPtr L, int pos) => Lua.FromIntPtr(L).ToNumber(pos);

        public static bool lua_toboolean(IntPtr L, int pos) => Lua.FromIntPtr(L).ToBoolean(pos);

        public static double luaL_checknumber(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            return l.ToNumberX(pos) ?? throw new LuaException(string.Format("bad argument #{0} (number expected, got {1})", pos, l.TypeName(l.Type(pos))));
        }

        public static bool luaL_checkboolean(IntPtr L, int pos)
        {
            var l = Lua.FromIntPtr(L);
            if (l.Type(pos) != LuaType.Boolean)
            {
                throw new LuaException(string.Format("bad argument #{0} (boolean expected, got {1})", pos, l.TypeName(l.Type(pos))));
            }
            return l.ToBoolean(pos);
        }

        /// <summary>
        /// Unlike tolua's luaL_throw, this raises no Lua error. It pushes the registry's error
        /// marker and the message and returns 2, so a caller must return that count for Lua to
        /// receive the failure.
        /// </summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            var l = Lua.FromIntPtr(L);
            l.RawGetInteger(LuaState.Reg, LuaState.Get(L).errRef);
            LuaState.PushStr(l, message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            return luaL_throw(L, o == null && !string.IsNullOrEmpty(msg) ? msg : e is LuaException ? e.Message : e.GetType().Name + ": " + e.Message);
        }
    }
}
