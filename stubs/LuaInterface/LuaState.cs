// Stand-in for ToLua's LuaState, on KeraLua (real Lua 5.4): one Lua state holding the class tables the wraps register,
// the object table that gives each C# object one userdata (so identity survives round trips), reflection access for
// types with no wrap, and the calls into Lua (files, functions by dotted name). C# functions reach Lua through
// one dispatcher; a C# error comes back as a marker that a thin Lua closure turns into error(), so no longjmp ever
// crosses managed frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        internal const int Reg = (int)LuaRegistry.Index;
        const int Magic = 0x7A1E5EED;
        const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly List<LuaCSFunction> funcs = new List<LuaCSFunction>();
        static readonly Dictionary<LuaCSFunction, int> funcIds = new Dictionary<LuaCSFunction, int>();
        static readonly KeraLua.LuaFunction dispatch = Dispatch;
        internal Lua lua;
        internal int rRef, errRef, tbRef;
        int udRef, refsRef, target;
        bool tempTarget;
        readonly List<object> objs = new List<object> { null };
        readonly Stack<int> freeIds = new Stack<int>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(new Same());
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Dictionary<int, LuaBaseRef> refs = new Dictionary<int, LuaBaseRef>();
        readonly Dictionary<(LuaFunction, LuaTable), LuaDelegate> delegates = new Dictionary<(LuaFunction, LuaTable), LuaDelegate>();
        readonly List<LuaBaseRef> toDispose = new List<LuaBaseRef>();
        readonly Stack<int> modules = new Stack<int>();
        readonly List<string> paths = new List<string>();
        readonly string basePath;

        const string Boot = @"local R, ERR = ...
local rawget, rawset, getmetatable, error, select, type = rawget, rawset, getmetatable, error, select, type
local GET, SET, BASE = {}, {}, {}
local function chk(...) if ... == ERR then error(select(2, ...), 2) end return ... end
local function wrap(f) return function(...) return chk(f(...)) end end
local rget, rset, rcall, gc, tostr = wrap(R.rget), wrap(R.rset), wrap(R.rcall), R.gc, wrap(R.tostr)
local function index(u, k)
  local c = getmetatable(u)
  repeat
    local v = rawget(c, k) if v ~= nil then return v end
    v = rawget(c, GET)[k] if v then return v(u) end
    c = rawget(c, BASE)
  until not c
  local v, m = rget(u, k)
  if m then v = function(self, ...) return rcall(self, k, ...) end rawset(getmetatable(u), k, v) end
  return v
end
local function newindex(u, k, v)
  local c = getmetatable(u)
  repeat
    local f = rawget(c, SET)[k] if f then return f(u, v) end
    if rawget(c, GET)[k] then error(""property '"" .. tostring(k) .. ""' is read-only"", 2) end
    c = rawget(c, BASE)
  until not c
  rset(u, k, v)
end
local smeta = {__index = function(t, k)
  local c = t
  repeat
    local g = rawget(c, GET)[k] if g then return g(t) end
    c = rawget(c, BASE)
    if c and rawget(c, k) ~= nil then return rawget(c, k) end
  until not c
end, __newindex = function(t, k, v)
  local c = t
  repeat
    local f = rawget(c, SET)[k] if f then return f(t, v) end
    c = rawget(c, BASE)
  until not c
  rawset(t, k, v)
end}
R.wrap, R.err, R.ud, R.refs = wrap, ERR, setmetatable({}, {__mode = 'v'}), {}
function R.newclass(name, base)
  return setmetatable({[GET] = {}, [SET] = {}, [BASE] = base, __name = name, __index = index, __newindex = newindex, __gc = gc, __tostring = tostr}, smeta)
end
function R.regvar(c, k, g, s) rawget(c, GET)[k] = g rawget(c, SET)[k] = s end
function R.tb(m) return debug.traceback(tostring(m), 2) end
function R.find(n)
  local v = _G
  for k in n:gmatch('[^%.]+') do
    if type(v) ~= 'table' and type(v) ~= 'userdata' then return nil end
    v = v[k]
  end
  return v
end
function R.setpath(n, x) local p, k = n:match('^(.*)%.([^%.]+)$') if p then R.find(p)[k] = x else _G[n] = x end end
function R.require(n) return require(n) end
local pr = wrap(R.print)
print = function(...)
  local t = table.pack(...)
  for i = 1, t.n do t[i] = tostring(t[i]) end
  pr(table.concat(t, '\t'))
end";

        public LuaState()
        {
            lua = new Lua();
            states[lua.Handle] = this;
            var l = lua;
            l.NewTable();
            foreach (var (n, f) in new (string, LuaCSFunction)[] { ("rget", RGet), ("rset", RSet), ("rcall", RCall), ("gc", Gc), ("tostr", ToLua.op_ToString), ("print", Print) })
            {
                PushC(l, f);
                l.SetField(-2, n);
            }
            l.PushCopy(-1);
            rRef = l.Ref(LuaRegistry.Index);
            l.NewTable();
            l.LoadString(Boot, "=bridge");
            l.Insert(-3);
            l.Call(2, 0);
            errRef = Field("err");
            tbRef = Field("tb");
            udRef = Field("ud");
            refsRef = Field("refs");
            basePath = (string)RCallLua("find", "package.path");
        }

        int Field(string name)
        {
            lua.RawGetInteger(Reg, rRef);
            lua.GetField(-1, name);
            int r = lua.Ref(LuaRegistry.Index);
            lua.Pop(1);
            return r;
        }

        public static LuaState Get(IntPtr L)
        {
            if (states.TryGetValue(L, out var s))
            {
                return s;
            }
            var l = Lua.FromIntPtr(L);
            return l != null && states.TryGetValue(l.MainThread.Handle, out s) ? s : null;
        }

        static int Dispatch(IntPtr L)
        {
            var f = funcs[(int)Lua.FromIntPtr(L).ToInteger(Lua.UpValueIndex(1))];
            try
            {
                return f(L);
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }

        static void PushC(Lua l, LuaCSFunction f)
        {
            if (!funcIds.TryGetValue(f, out int id))
            {
                funcIds[f] = id = funcs.Count;
                funcs.Add(f);
            }
            l.PushInteger(id);
            l.PushCClosure(dispatch, 1);
        }

        void PushWrapped(LuaCSFunction f)
        {
            lua.RawGetInteger(Reg, rRef);
            lua.GetField(-1, "wrap");
            lua.Remove(-2);
            PushC(lua, f);
            lua.Call(1, 1);
        }

        /// <summary>
        /// Start does nothing in this stub because the constructor already builds the whole bridge,
        /// while ToLua's Start finishes setup by loading its base Lua libraries.
        /// </summary>
        public void Start()
        {
        }

        public void AddSearchPath(string dir)
        {
            // A relative dir is resolved against the working directory here, while ToLua's
            // AddSearchPath throws a LuaException for a path that is not full.
            dir = Path.GetFullPath(dir);
            if (!paths.Contains(dir))
            {
                paths.Add(dir);
            }
            RCallLua("setpath", "package.path", string.Concat(paths.Select(p => Path.Combine(p, "?.lua") + ";")) + basePath);
        }

        public void DoFile(string name)
        {
            string file = new[] { name, name + ".lua" }.SelectMany(n => paths.Select(p => Path.Combine(p, n)).Append(n)).FirstOrDefault(File.Exists);
            if (file == null)
            {
                throw new LuaException("cannot open " + name);
            }
            byte[] code = File.ReadAllBytes(file);
            int bom = code.Length >= 3 && code[0] == 0xEF && code[1] == 0xBB && code[2] == 0xBF ? 3 : 0;
            Run(code.Skip(bom).ToArray(), "@" + file);
        }

        void Run(byte[] code, string name)
        {
            var l = lua;
            int top = l.GetTop();
            l.RawGetInteger(Reg, tbRef);
            if (l.LoadBuffer(code, name) != LuaStatus.OK || l.PCall(0, 0, top + 1) != LuaStatus.OK)
            {
                Fail(l, top);
            }
            l.SetTop(top);
        }

        void Fail(Lua l, int top)
        {
            string m = Str(l, -1) ?? "error object is not a string";
            l.SetTop(top);
            throw new LuaException(m);
        }


        object RCallLua(string fn, params object[] args)
        {
            var l = lua;
            int top = l.GetTop();
            l.RawGetInteger(Reg, tbRef);
            l.RawGetInteger(Reg, rRef);
            l.GetField(-1, fn);
            l.Remove(-2);
            foreach (var a in args)
            {
                Push(l, a);
            }
            if (l.PCall(args.Length, 1, top + 1) != LuaStatus.OK)
            {
                Fail(l, top);
            }
            object r = ToObj(l, -1);
            l.SetTop(top);
            return r;
        }

        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            object o = RCallLua("find", name);
            if (o is LuaFunction f)
            {
                return f;
            }
            (o as LuaBaseRef)?.Dispose();
            if (beLogMiss)
            {
                UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            }
            return null;
        }

        // registration: modules are tables under the globals (or the module above), classes/enums/static libs are class tables
        void PushModule()
        {
            if (modules.Count > 0)
            {
                lua.RawGetInteger(Reg, modules.Peek());
            }
            else
            {
                lua.PushGlobalTable();
            }
        }

        public void BeginModule(string name)
        {
            PushModule();
            if (name != null)
            {
                PushStr(lua, name);
                if (lua.RawGet(-2) != LuaType.Table)
                {
                    lua.Pop(1);
                    lua.NewTable();
                    PushStr(lua, name);
                    lua.PushCopy(-2);
                    lua.RawSet(-4);
                }
                lua.Remove(-2);
            }
            modules.Push(lua.Ref(LuaRegistry.Index));
        }

        public void EndModule()
        {
            lua.Unref(LuaRegistry.Index, modules.Pop());
        }

        void BeginTarget(int r, string name, bool temp)
        {
            target = r;
            tempTarget = temp;
            PushModule();
            PushStr(lua, name);
            lua.RawGetInteger(Reg, r);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        /// <summary>
        /// baseType is ignored: the class table's base follows t.BaseType and is built on demand,
        /// whereas ToLua links the class to the baseType argument.
        /// </summary>
        public void BeginClass(Type t, Type baseType, string name = null) => BeginTarget(ClassRef(lua, t), name ?? t.Name, false);

        public void EndClass()
        {
            if (tempTarget)
            {
                lua.Unref(LuaRegistry.Index, target);
            }
            target = 0;
        }

        public void BeginEnum(Type t) => BeginClass(t, null);

        public void EndEnum() => EndClass();

        public void BeginStaticLibs(string name) => BeginTarget(NewClass(lua, name, 0), name, true);

        public void EndStaticLibs() => EndClass();

        public void RegFunction(string name, LuaCSFunction func)
        {
            if (target != 0)
            {
                lua.RawGetInteger(Reg, target);
            }
            else
            {
                PushModule();
            }
            PushStr(lua, name);
            PushWrapped(func);
            lua.RawSet(-3);
            lua.Pop(1);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            lua.RawGetInteger(Reg, rRef);
            lua.GetField(-1, "regvar");
            lua.Remove(-2);
            lua.RawGetInteger(Reg, target);
            PushStr(lua, name);
            foreach (var f in new[] { get, set })
            {
                if (f == null)
                {
                    lua.PushNil();
                }
                else
                {
                    PushWrapped(f);
                }
            }
            lua.Call(4, 0);
        }

        int ClassRef(Lua l, Type t)
        {
            if (!classes.TryGetValue(t, out int r))
            {
                int b = t.BaseType == null ? 0 : ClassRef(l, t.BaseType);
                classes[t] = r = NewClass(l, t.Name, b);
            }
            return r;
        }

        int NewClass(Lua l, string name, int baseRef)
        {
            l.RawGetInteger(Reg, rRef);
            l.GetField(-1, "newclass");
            l.Remove(-2);
            PushStr(l, name);
            if (baseRef == 0)
            {
                l.PushNil();
            }
            else
            {
                l.RawGetInteger(Reg, baseRef);
            }
            l.Call(2, 1);
            return l.Ref(LuaRegistry.Index);
        }

        public void Collect()
        {
            Flush();
            lua.GarbageCollector(LuaGC.Collect, 0);
        }

        void Flush()
        {
            var list = toDispose.ToArray();
            toDispose.Clear();
            foreach (var r in list)
            {
                r.Dispose();
            }
        }

        public void DelayDispose(LuaBaseRef r)
        {
            if (r != null)
            {
                toDispose.Add(r);
            }
        }

        public LuaDelegate GetLuaDelegate(LuaFunction func, LuaTable self = null) => delegates.TryGetValue((func, self), out var d) ? d : null;

        public void AddLuaDelegate(LuaDelegate target, LuaFunction func, LuaTable self = null)
        {
            if (target != null)
            {
                delegates[(func, self)] = target;
            }
        }

        public void Dispose()
        {
            if (lua != null)
            {
                IntPtr h = lua.Handle;
                lua.Close();
                states.Remove(h);
                lua = null;
            }
        }

        // values: Lua -> C#
        internal static string Str(Lua l, int i)
        {
            var t = l.Type(i);
            if (t == LuaType.Number)
            {
                l.PushCopy(i);
                string s = Encoding.UTF8.GetString(l.ToBuffer(-1, false));
                l.Pop(1);
                return s;
            }
            return t == LuaType.String ? Encoding.UTF8.GetString(l.ToBuffer(i, false)) : null;
        }

        internal static void PushStr(Lua l, string s)
        {
            if (s == null)
            {
                l.PushNil();
            }
            else
            {
                l.PushBuffer(Encoding.UTF8.GetBytes(s));
            }
        }

        static int UdId(Lua l, int i)
        {
            if (l.Type(i) != LuaType.UserData || l.RawLen(i) != 8)
            {
                return 0;
            }
            IntPtr p = l.ToUserData(i);
            return Marshal.ReadInt32(p) == Magic ? Marshal.ReadInt32(p, 4) : 0;
        }

        internal object ToObj(Lua l, int i)
        {
            i = l.AbsIndex(i);
            switch (l.Type(i))
            {
                case LuaType.Number: return l.ToNumber(i);
                case LuaType.String: return Str(l, i);
                case LuaType.Boolean: return l.ToBoolean(i);
                case LuaType.UserData:
                    int id = UdId(l, i);
                    return id > 0 && id < objs.Count ? objs[id] : null;
                case LuaType.Function: return Ref(l, i, true);
                case LuaType.Table: return Ref(l, i, false);
                case LuaType.LightUserData: return l.ToUserData(i);
                default: return null;
            }
        }

        LuaBaseRef Ref(Lua l, int i, bool func)
        {
            l.RawGetInteger(Reg, refsRef);
            l.PushCopy(i);
            if (l.RawGet(-2) == LuaType.Number)
            {
                var r = refs[(int)l.ToInteger(-1)];
                l.Pop(2);
                r.count++;
                return r;
            }
            l.Pop(1);
            l.PushCopy(i);
            int rf = l.Ref(LuaRegistry.Index);
            l.PushCopy(i);
            l.PushInteger(rf);
            l.RawSet(-3);
            l.Pop(1);
            return refs[rf] = func ? (LuaBaseRef)new LuaFunction(rf, this) : new LuaTable(rf, this);
        }

        internal void Unref(LuaBaseRef r)
        {
            if (lua == null)
            {
                return;
            }
            lua.RawGetInteger(Reg, refsRef);
            lua.RawGetInteger(Reg, r.reference);
            lua.PushNil();
            lua.RawSet(-3);
            lua.Pop(1);
            lua.Unref(LuaRegistry.Index, r.reference);
            refs.Remove(r.reference);
            foreach (var k in delegates.Keys.Where(k => k.Item1 == r || k.Item2 == r).ToList())
            {
                delegates.Remove(k);
            }
        }

        // values: C# -> Lua
        internal void Push(Lua l, object o)
        {
            switch (o)
            {
                case null: l.PushNil(); return;
                case string s: PushStr(l, s); return;
                case bool b: l.PushBoolean(b); return;
                case Enum _: PushUd(l, o); return;
                case LuaBaseRef r:
                    if (r.reference > 0)
                    {
                        l.RawGetInteger(Reg, r.reference);
                    }
                    else
                    {
                        l.PushNil();
                    }
                    return;
                case LuaByteBuffer bb: l.PushBuffer(bb.buffer ?? new byte[0]); return;
                case IntPtr p: l.PushLightUserData(p); return;
            }
            switch (Type.GetTypeCode(o.GetType()))
            {
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                // long, and ulong below, become plain Lua numbers in this stub, while ToLua pushes
                // them as its own int64 and uint64 values.
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64:
                    l.PushInteger(Convert.ToInt64(o));
                    return;
                case TypeCode.UInt64: case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    l.PushNumber(Convert.ToDouble(o));
                    return;
                case TypeCode.Char:
                    PushStr(l, o.ToString());
                    return;
            }
            PushUd(l, o);
        }

        void PushUd(Lua l, object o)
        {
            l.RawGetInteger(Reg, udRef);
            if (ids.TryGetValue(o, out int id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            int cls = ClassRef(l, o.GetType());
            id = freeIds.Count > 0 ? freeIds.Pop() : objs.Count;
            if (id == objs.Count)
            {
                objs.Add(o);
            }
            else
            {
                objs[id] = o;
            }
            ids[o] = id;
            IntPtr p = l.NewUserData(8);
            Marshal.WriteInt32(p, Magic);
            Marshal.WriteInt32(p, 4, id);
            l.RawGetInteger(Reg, cls);
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        static int Gc(IntPtr L)
        {
            var s = Get(L);
            int id = UdId(Lua.FromIntPtr(L), 1);
            if (s != null && id > 0 && id < s.objs.Count && s.objs[id] != null)
            {
                var o = s.objs[id];
                s.objs[id] = null;
                s.freeIds.Push(id);
                if (s.ids.TryGetValue(o, out int x) && x == id)
                {
                    s.ids.Remove(o);
                }
            }
            return 0;
        }

        static int Print(IntPtr L)
        {
            UnityEngine.Debug.Log(Str(Lua.FromIntPtr(L), 1));
            return 0;
        }

        // conversion to a C# type: strict is the wraps' overload test, loose also lets numbers become enums and
        // functions become registered delegates (reflection calls)
        internal bool Fits(Lua l, int i, Type t, bool strict)
        {
            t = Nullable.GetUnderlyingType(t.IsByRef ? t.GetElementType() : t) ?? (t.IsByRef ? t.GetElementType() : t);
            if (t == typeof(object))
            {
                return l.Type(i) != LuaType.None;
            }
            switch (l.Type(i))
            {
                case LuaType.None:
                case LuaType.Nil: return !t.IsValueType;
                case LuaType.Number: return t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) || !strict && t.IsEnum;
                case LuaType.String: return t == typeof(string) || t == typeof(byte[]);
                case LuaType.Boolean: return t == typeof(bool);
                case LuaType.Function: return t == typeof(LuaFunction) || !strict && ToLua.creators.ContainsKey(t);
                case LuaType.Table: return t == typeof(LuaTable) || t.IsArray;
                case LuaType.LightUserData: return t == typeof(IntPtr);
                case LuaType.UserData: return t.IsInstanceOfType(ToObj(l, i));
            }
            return false;
        }

        internal object Conv(Lua l, int i, Type t)
        {
            i = l.AbsIndex(i);
            t = t.IsByRef ? t.GetElementType() : t;
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            var lt = l.Type(i);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                return t.IsValueType && u == t ? Activator.CreateInstance(t) : null;
            }
            if (lt == LuaType.Number && u.IsEnum)
            {
                return Enum.ToObject(u, l.ToInteger(i));
            }
            if (lt == LuaType.Number && u.IsPrimitive && u != typeof(bool))
            {
                object n = l.IsInteger(i) ? (object)l.ToInteger(i) : l.ToNumber(i);
                return Convert.ChangeType(u == typeof(float) || u == typeof(double) ? n : (object)(long)Convert.ToDouble(n), u);
            }
            if (lt == LuaType.String && u == typeof(byte[]))
            {
                return l.ToBuffer(i, false);
            }
            if (lt == LuaType.Function && typeof(Delegate).IsAssignableFrom(u) && ToLua.creators.ContainsKey(u))
            {
                return ToLua.MakeDelegate(u, (LuaFunction)ToObj(l, i));
            }
            if (lt == LuaType.Table && u.IsArray)
            {
                var e = u.GetElementType();
                var a = Array.CreateInstance(e, (int)l.RawLen(i));
                for (int k = 0; k < a.Length; k++)
                {
                    l.RawGetInteger(i, k + 1);
                    a.SetValue(Conv(l, -1, e), k);
                    l.Pop(1);
                }
                return a;
            }
            object o = ToObj(l, i);
            if (u.IsInstanceOfType(o))
            {
                return o;
            }
            throw new LuaException(string.Format("expected {0}, got {1}", LuaMisc.GetTypeName(u), o == null ? l.TypeName(lt) : LuaMisc.GetTypeName(o.GetType())));
        }

        // reflection for members no wrap registered: rget(obj, key) -> value, or (nil, true) for a method name
        static int RGet(IntPtr L)
        {
            // Members no wrap registered are reached by reflection in this stub, so Lua can read
            // fields, properties and methods of any type, while ToLua raises a
            // field-or-property-does-not-exist error for them.
            var s = Get(L);
            var l = Lua.FromIntPtr(L);
            object o = s.ToObj(l, 1);
            if (o == null)
            {
                throw new LuaException("attempt to index a nil object");
            }
            if (l.Type(2) == LuaType.Number && o is IList list)
            {
                s.Push(l, list[(int)l.ToInteger(2)]);
                return 1;
            }
            string k = Str(l, 2);
            var t = o.GetType();
            var f = t.GetField(k, Members);
            if (f != null)
            {
                s.Push(l, f.GetValue(o));
                return 1;
            }
            var p = t.GetProperties(Members).FirstOrDefault(x => x.Name == k && x.GetIndexParameters().Length == 0 && x.CanRead);
            if (p != null)
            {
                s.Push(l, p.GetValue(o, null));
                return 1;
            }
            if (t.GetMethods(Members).Any(m => m.Name == k))
            {
                l.PushNil();
                l.PushBoolean(true);
                return 2;
            }
            return 0;
        }

        static int RSet(IntPtr L)
        {
            var s = Get(L);
            var l = Lua.FromIntPtr(L);
            object o = s.ToObj(l, 1);
            var t = o.GetType();
            if (l.Type(2) == LuaType.Number && o is IList list)
            {
                var e = t.IsArray ? t.GetElementType() : t.GetGenericArguments().FirstOrDefault() ?? typeof(object);
                list[(int)l.ToInteger(2)] = s.Conv(l, 3, e);
                return 0;
            }
            string k = Str(l, 2);
            var f = t.GetField(k, Members);
            var p = t.GetProperties(Members).FirstOrDefault(x => x.Name == k && x.GetIndexParameters().Length == 0 && x.CanWrite);
            if (f != null)
            {
                f.SetValue(o, s.Conv(l, 3, f.FieldType));
            }
            else if (p != null)
            {
                p.SetValue(o, s.Conv(l, 3, p.PropertyType), null);
            }
            else
            {
                throw new LuaException(string.Format("field or property '{0}' does not exist in {1}", k, t.Name));
            }
            return 0;
        }

        static int RCall(IntPtr L)
        {
            var s = Get(L);
            var l = Lua.FromIntPtr(L);
            object o = s.ToObj(l, 1);
            string k = Str(l, 2);
            int n = l.GetTop() - 2;
            if (o == null)
            {
                throw new LuaException("method " + k + " called on a nil object; use obj:" + k + "()");
            }
            foreach (var m in o.GetType().GetMethods(Members))
            {
                var ps = m.GetParameters();
                if (m.Name != k || m.ContainsGenericParameters || n > ps.Length || ps.Skip(n).Any(x => !x.IsOptional)
                    || Enumerable.Range(0, n).Any(j => !s.Fits(l, j + 3, ps[j].ParameterType, false)))
                {
                    continue;
                }
                var a = ps.Select((x, j) => j < n ? s.Conv(l, j + 3, x.ParameterType) : x.DefaultValue).ToArray();
                object r = m.Invoke(m.IsStatic ? null : o, a);
                if (m.ReturnType == typeof(void))
                {
                    return 0;
                }
                s.Push(l, r);
                return 1;
            }
            throw new LuaException(string.Format("no method {0}.{1} takes these {2} arguments", o.GetType().Name, k, n));
        }

        class Same : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => a is Enum ? a.Equals(b) : ReferenceEquals(a, b);

            public int GetHashCode(object o) => o is Enum ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }
    }
}
