/*
 * Exposes System.Net.Sockets.Socket to Lua scripts through the LuaInterface binding layer.
 * Register installs one static C# callback per Lua-visible method or property into a class table.
 * Each callback reads its arguments from the Lua stack, calls the matching Socket member and
 * pushes the results back. Overloads are picked at call time, first by the argument count from
 * lua_gettop and, where counts collide, by TypeChecker.CheckTypes probes tried in a fixed order.
 * Out and ref parameters, which Lua cannot receive by reference, come back as extra return values
 * after the main result. Every callback returns how many values it pushed and hands any thrown
 * exception to toluaL_exception.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no fields or state of its own. Every callback works only from the Lua stack handed in as
/// L, and for instance members the Socket itself is argument 1, which is why the .NET arguments
/// start at slot 2.
/// </summary>
public class System_Net_Sockets_SocketWrap
{
	/// <summary>
	/// Builds the Lua class for Socket with System.Object as its base type. All RegFunction and
	/// RegVar calls sit between BeginClass and EndClass so that they land in that one class table.
	/// Lua names match the .NET member names, except New, which maps to the constructor callback,
	/// and __tostring, which reuses the shared ToLua.op_ToString.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(System.Net.Sockets.Socket), typeof(System.Object));
		// Select is static on Socket, yet it is registered in the same table as the instance
		// methods, so Lua calls it through the class with no receiver argument.
		L.RegFunction("Select", Select);
		L.RegFunction("AcceptAsync", AcceptAsync);
		L.RegFunction("Accept", Accept);
		L.RegFunction("BeginAccept", BeginAccept);
		L.RegFunction("BeginConnect", BeginConnect);
		L.RegFunction("BeginDisconnect", BeginDisconnect);
		L.RegFunction("BeginReceive", BeginReceive);
		L.RegFunction("BeginReceiveFrom", BeginReceiveFrom);
		L.RegFunction("BeginSend", BeginSend);
		L.RegFunction("BeginSendFile", BeginSendFile);
		L.RegFunction("BeginSendTo", BeginSendTo);
		L.RegFunction("Bind", Bind);
		L.RegFunction("ConnectAsync", ConnectAsync);
		L.RegFunction("Connect", Connect);
		L.RegFunction("DisconnectAsync", DisconnectAsync);
		L.RegFunction("Disconnect", Disconnect);
		L.RegFunction("EndAccept", EndAccept);
		L.RegFunction("EndConnect", EndConnect);
		L.RegFunction("EndDisconnect", EndDisconnect);
		L.RegFunction("EndReceive", EndReceive);
		L.RegFunction("EndReceiveFrom", EndReceiveFrom);
		L.RegFunction("EndSend", EndSend);
		L.RegFunction("EndSendFile", EndSendFile);
		L.RegFunction("EndSendTo", EndSendTo);
		L.RegFunction("GetSocketOption", GetSocketOption);
		L.RegFunction("IOControl", IOControl);
		L.RegFunction("Listen", Listen);
		L.RegFunction("Poll", Poll);
		L.RegFunction("Receive", Receive);
		L.RegFunction("ReceiveFromAsync", ReceiveFromAsync);
		L.RegFunction("ReceiveFrom", ReceiveFrom);
		L.RegFunction("Send", Send);
		L.RegFunction("SendFile", SendFile);
		L.RegFunction("SendToAsync", SendToAsync);
		L.RegFunction("SendTo", SendTo);
		L.RegFunction("SetSocketOption", SetSocketOption);
		L.RegFunction("Close", Close);
		L.RegFunction("ReceiveAsync", ReceiveAsync);
		L.RegFunction("SendAsync", SendAsync);
		L.RegFunction("Shutdown", Shutdown);
		// New is the constructor entry point from Lua and needs all three enum arguments; there is
		// no parameterless form.
		L.RegFunction("New", _CreateSystem_Net_Sockets_Socket);
		// Registered as the __tostring metamethod, so Lua's tostring on a socket object goes
		// through the shared converter instead of a Socket-specific one.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// RegVar pairs a getter with a setter. A null setter makes the property read-only from
		// Lua, so 11 of the 23 properties here, Available among them, reject assignment, and the
		// other 12 have set_ callbacks further down.
		L.RegVar("Available", get_Available, null);
		L.RegVar("DontFragment", get_DontFragment, set_DontFragment);
		L.RegVar("EnableBroadcast", get_EnableBroadcast, set_EnableBroadcast);
		L.RegVar("ExclusiveAddressUse", get_ExclusiveAddressUse, set_ExclusiveAddressUse);
		L.RegVar("IsBound", get_IsBound, null);
		L.RegVar("LingerState", get_LingerState, set_LingerState);
		L.RegVar("MulticastLoopback", get_MulticastLoopback, set_MulticastLoopback);
		L.RegVar("Handle", get_Handle, null);
		L.RegVar("LocalEndPoint", get_LocalEndPoint, null);
		L.RegVar("SocketType", get_SocketType, null);
		L.RegVar("SendTimeout", get_SendTimeout, set_SendTimeout);
		L.RegVar("ReceiveTimeout", get_ReceiveTimeout, set_ReceiveTimeout);
		// SupportsIPv4 and OSSupportsIPv6 are static on Socket, so their getters never read an
		// instance from the stack.
		L.RegVar("SupportsIPv4", get_SupportsIPv4, null);
		L.RegVar("OSSupportsIPv6", get_OSSupportsIPv6, null);
		L.RegVar("AddressFamily", get_AddressFamily, null);
		L.RegVar("Blocking", get_Blocking, set_Blocking);
		L.RegVar("Connected", get_Connected, null);
		L.RegVar("ProtocolType", get_ProtocolType, null);
		L.RegVar("NoDelay", get_NoDelay, set_NoDelay);
		L.RegVar("ReceiveBufferSize", get_ReceiveBufferSize, set_ReceiveBufferSize);
		L.RegVar("SendBufferSize", get_SendBufferSize, set_SendBufferSize);
		L.RegVar("Ttl", get_Ttl, set_Ttl);
		L.RegVar("RemoteEndPoint", get_RemoteEndPoint, null);
		L.EndClass();
	}

	/// <summary>
	/// Constructor behind Lua's Socket.New, with the MonoPInvokeCallback attribute that every
	/// callback here carries so ahead-of-time compiled runtimes can hand these static methods to
	/// native Lua as LuaCSFunction pointers. It accepts exactly three arguments: the address
	/// family, socket type and protocol type, each read as an enum by CheckObject with the target
	/// type. The new Socket is pushed as one object and 1 is returned as the result count.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSystem_Net_Sockets_Socket(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the stack, which for a called C function is
			// its argument count, and overload choice throughout this class rests on that number.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Net.Sockets.AddressFamily arg0 = (System.Net.Sockets.AddressFamily)ToLua.CheckObject(L, 1, typeof(System.Net.Sockets.AddressFamily));
				System.Net.Sockets.SocketType arg1 = (System.Net.Sockets.SocketType)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketType));
				System.Net.Sockets.ProtocolType arg2 = (System.Net.Sockets.ProtocolType)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.ProtocolType));
				System.Net.Sockets.Socket obj = new System.Net.Sockets.Socket(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Reached only when the argument count is not 3; its return value is handed back as
			// the callback's result, so Lua gets an error naming the constructor instead of a
			// half-built socket.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Net.Sockets.Socket.New");
		}
		catch (Exception e)
		{
			// Exceptions from reading the enums or from the Socket constructor itself, such as a
			// SocketException when the platform refuses the family and type combination, stop here
			// and never propagate out of a method that native code called.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Wraps the static Socket.Select, so there is no receiver and exactly four arguments are
	/// expected: the read, write and error candidate lists and a timeout. Per .NET, Select filters
	/// the three lists in place down to the sockets that are ready, which is why nothing is pushed
	/// and 0 results are returned; Lua has to inspect the same list objects afterwards.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Select(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			System.Collections.IList arg0 = (System.Collections.IList)ToLua.CheckObject<System.Collections.IList>(L, 1);
			System.Collections.IList arg1 = (System.Collections.IList)ToLua.CheckObject<System.Collections.IList>(L, 2);
			System.Collections.IList arg2 = (System.Collections.IList)ToLua.CheckObject<System.Collections.IList>(L, 3);
			// The timeout is in microseconds and the double is truncated to int, so 1500000.9
			// becomes 1500000, one and a half seconds; per .NET, -1 waits with no limit.
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Net.Sockets.Socket.Select(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the SocketAsyncEventArgs result flag: true means the accept is still pending and the
	/// args object's Completed event fires later; false means it finished synchronously, the
	/// results are already in the args object and Completed does not fire, so the caller must check
	/// them straight away.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AcceptAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.AcceptAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Per .NET, Accept waits for a pending connection on a socket that has already been bound and
	/// put into Listen, and returns a new connected Socket that is pushed as its own object while
	/// the listening socket stays open. With Blocking set to false and nothing pending, .NET
	/// throws, and the catch reports that to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Accept(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.Socket o = obj.Accept();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Starts an asynchronous accept and pushes the IAsyncResult that must later go to EndAccept on
	/// this same socket. Three overloads are picked by count alone: 3 arguments give callback and
	/// state, 4 put a receive size before them, and 5 put a socket to accept into ahead of that
	/// size. The state is read with ToVarObject, so any Lua value can be passed and comes back
	/// through the IAsyncResult.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginAccept(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// CheckDelegate turns the Lua function in slot 2 into an AsyncCallback; under the
				// .NET Begin/End pattern that callback may run on a different thread from the one
				// running the script.
				AsyncCallback arg0 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 2);
				System.Object arg1 = ToLua.ToVarObject(L, 3);
				IAsyncResult o = obj.BeginAccept(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// Receive size is how many bytes to read together with the accepted connection;
				// those bytes and their count are returned later by the 3- and 4-argument forms of
				// EndAccept.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				AsyncCallback arg1 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 3);
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				IAsyncResult o = obj.BeginAccept(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// An existing unconnected Socket that .NET uses for the accepted connection
				// instead of creating a new one.
				System.Net.Sockets.Socket arg0 = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				AsyncCallback arg2 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginAccept(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.BeginAccept");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Count picks the overload, and for five arguments the type of slot 2 decides between a string
	/// host, an IPAddress array and a single IPAddress, probed in that order. Inside those guarded
	/// branches the values are read with ToString, lua_tonumber and ToObject, which skip validation
	/// and rely on the CheckTypes probe just made; only the socket in slot 1 goes through a checked
	/// read again.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginConnect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Four arguments mean an EndPoint target followed by callback and state; this is the
			// only four-argument form, so no type probe is needed.
			if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.EndPoint arg0 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 2);
				AsyncCallback arg1 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 3);
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				IAsyncResult o = obj.BeginConnect(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<string, int, AsyncCallback, Object>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				// lua_tonumber yields a double and the cast truncates toward zero, so a port
				// written as 8080.7 in Lua becomes 8080.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				AsyncCallback arg2 = (AsyncCallback)ToLua.ToObject(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginConnect(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Net.IPAddress[], int, AsyncCallback, Object>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.IPAddress[] arg0 = ToLua.ToObjectArray<System.Net.IPAddress>(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				AsyncCallback arg2 = (AsyncCallback)ToLua.ToObject(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginConnect(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<System.Net.IPAddress, int, AsyncCallback, Object>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.IPAddress arg0 = (System.Net.IPAddress)ToLua.ToObject(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				AsyncCallback arg2 = (AsyncCallback)ToLua.ToObject(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginConnect(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.BeginConnect");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly four arguments: the socket, a flag saying whether it may be reused once
	/// disconnected, the callback and the state. The pushed IAsyncResult is what EndDisconnect
	/// needs to finish the operation.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginDisconnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			AsyncCallback arg1 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 3);
			System.Object arg2 = ToLua.ToVarObject(L, 4);
			IAsyncResult o = obj.BeginDisconnect(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four overloads picked only by argument count, 5 to 8. Counts 5 and 6 take a list of
	/// ArraySegment buffers, counts 7 and 8 a byte array with offset and size. The even counts are
	/// the forms with an out SocketError: the caller passes an extra placeholder value that is
	/// never read, and the error code is pushed as a second result after the IAsyncResult.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginReceive(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.CheckObject<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				AsyncCallback arg2 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginReceive(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.CheckObject<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				// Slot 4 is skipped on purpose; it only holds the place of the out parameter so
				// the count reaches 6, which is why the callback is read from slot 5.
				System.Net.Sockets.SocketError arg2;
				AsyncCallback arg3 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 5);
				System.Object arg4 = ToLua.ToVarObject(L, 6);
				IAsyncResult o = obj.BeginReceive(arg0, arg1, out arg2, arg3, arg4);
				ToLua.PushObject(L, o);
				// With this overload .NET reports failure to start the receive through the
				// SocketError rather than only by throwing, so Lua should check this second result
				// before relying on the first.
				ToLua.Push(L, arg2);
				return 2;
			}
			else if (count == 7)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				// Offset and size are truncated to int, and per .NET offset plus size must stay
				// inside the array: with a 1024-byte buffer and offset 1000, size can be at most
				// 24, and anything larger throws and is caught below.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				AsyncCallback arg4 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 6);
				System.Object arg5 = ToLua.ToVarObject(L, 7);
				IAsyncResult o = obj.BeginReceive(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 8)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				// Slot 6 is the unread placeholder for the out SocketError, so the callback and
				// state shift to slots 7 and 8.
				System.Net.Sockets.SocketError arg4;
				AsyncCallback arg5 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 7);
				System.Object arg6 = ToLua.ToVarObject(L, 8);
				IAsyncResult o = obj.BeginReceive(arg0, arg1, arg2, arg3, out arg4, arg5, arg6);
				ToLua.PushObject(L, o);
				ToLua.Push(L, arg4);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.BeginReceive");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Fixed at eight arguments: buffer, offset, size, flags, an EndPoint, callback and state. The
	/// EndPoint is passed by ref, and whatever it holds after the call is pushed as the second
	/// result; the sender of a datagram is only reported by EndReceiveFrom once the receive has
	/// completed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginReceiveFrom(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 8);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
			System.Net.EndPoint arg4 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 6);
			AsyncCallback arg5 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 7);
			System.Object arg6 = ToLua.ToVarObject(L, 8);
			IAsyncResult o = obj.BeginReceiveFrom(arg0, arg1, arg2, arg3, ref arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			ToLua.PushObject(L, arg4);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Mirrors BeginReceive slot for slot: counts 5 and 6 send a segment list, 7 and 8 a byte array
	/// with offset and size, and the even counts carry an unread placeholder at slot 4 or 6 for the
	/// out SocketError, which is returned as the second result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginSend(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.CheckObject<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				AsyncCallback arg2 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 4);
				System.Object arg3 = ToLua.ToVarObject(L, 5);
				IAsyncResult o = obj.BeginSend(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.CheckObject<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				System.Net.Sockets.SocketError arg2;
				AsyncCallback arg3 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 5);
				System.Object arg4 = ToLua.ToVarObject(L, 6);
				IAsyncResult o = obj.BeginSend(arg0, arg1, out arg2, arg3, arg4);
				ToLua.PushObject(L, o);
				ToLua.Push(L, arg2);
				return 2;
			}
			else if (count == 7)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				AsyncCallback arg4 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 6);
				System.Object arg5 = ToLua.ToVarObject(L, 7);
				IAsyncResult o = obj.BeginSend(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 8)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				System.Net.Sockets.SocketError arg4;
				AsyncCallback arg5 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 7);
				System.Object arg6 = ToLua.ToVarObject(L, 8);
				IAsyncResult o = obj.BeginSend(arg0, arg1, arg2, arg3, out arg4, arg5, arg6);
				ToLua.PushObject(L, o);
				ToLua.Push(L, arg4);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.BeginSend");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two forms: 4 arguments send the named file alone; 7 add a buffer sent before the file, a
	/// buffer sent after it and TransmitFileOptions flags. The IAsyncResult goes to EndSendFile to
	/// finish the transfer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginSendFile(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				AsyncCallback arg1 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 3);
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				IAsyncResult o = obj.BeginSendFile(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 7)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				byte[] arg1 = ToLua.CheckByteBuffer(L, 3);
				byte[] arg2 = ToLua.CheckByteBuffer(L, 4);
				System.Net.Sockets.TransmitFileOptions arg3 = (System.Net.Sockets.TransmitFileOptions)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.TransmitFileOptions));
				AsyncCallback arg4 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 6);
				System.Object arg5 = ToLua.ToVarObject(L, 7);
				IAsyncResult o = obj.BeginSendFile(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.PushObject(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.BeginSendFile");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Fixed at eight arguments: buffer, offset, size, flags, destination EndPoint, callback and
	/// state. Unlike BeginReceiveFrom, the endpoint is not passed by ref, so only the IAsyncResult
	/// is pushed; EndSendTo later yields the byte count.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int BeginSendTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 8);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
			System.Net.EndPoint arg4 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 6);
			AsyncCallback arg5 = (AsyncCallback)ToLua.CheckDelegate<AsyncCallback>(L, 7);
			System.Object arg6 = ToLua.ToVarObject(L, 8);
			IAsyncResult o = obj.BeginSendTo(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Attaches the socket to a local EndPoint with exactly two arguments and pushes nothing, so
	/// success shows in Lua only as the absence of an error; per .NET, an address already in use
	/// throws a SocketException that is caught below.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Bind(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.EndPoint arg0 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 2);
			obj.Bind(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync: false means the connect completed synchronously and
	/// the args object already holds the outcome.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ConnectAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.ConnectAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two arguments mean an EndPoint. Three arguments probe slot 2 as a string host, then a single
	/// IPAddress, then an IPAddress array, each followed by an int port. The probe order differs
	/// from BeginConnect, which tries the array before the single address. A three-argument call
	/// whose slot 2 matches none of them, such as a number, reaches luaL_throw.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.EndPoint arg0 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 2);
				obj.Connect(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, int>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				// The port arrives as a double and is truncated, so 443.5 connects to port 443.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.Connect(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Net.IPAddress, int>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.IPAddress arg0 = (System.Net.IPAddress)ToLua.ToObject(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.Connect(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Net.IPAddress[], int>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// ToObjectArray converts the Lua value that passed the IPAddress[] probe into a
				// .NET array for the multi-address Connect overload.
				System.Net.IPAddress[] arg0 = ToLua.ToObjectArray<System.Net.IPAddress>(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				obj.Connect(arg0, arg1);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.Connect");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync, applied to a disconnect.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DisconnectAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.DisconnectAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly two arguments; the boolean in slot 2 says whether the socket can be reused for a
	/// later connection after the disconnect.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Disconnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.Disconnect(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Completes a BeginAccept with the IAsyncResult it returned. The count picks both the overload
	/// and the number of results: 2 arguments return the socket, 3 also return the bytes received
	/// with the connection, and 4 also return their count. In the 3- and 4-argument forms the slots
	/// before the IAsyncResult are unread placeholders, so the IAsyncResult is always the last
	/// argument.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndAccept(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
				System.Net.Sockets.Socket o = obj.EndAccept(arg0);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// Starts as null only to satisfy the out parameter; .NET assigns the received
				// bytes before it returns.
				byte[] arg0 = null;
				IAsyncResult arg1 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 3);
				System.Net.Sockets.Socket o = obj.EndAccept(out arg0, arg1);
				ToLua.PushObject(L, o);
				ToLua.Push(L, arg0);
				return 2;
			}
			else if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = null;
				int arg1;
				IAsyncResult arg2 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 4);
				System.Net.Sockets.Socket o = obj.EndAccept(out arg0, out arg1, arg2);
				ToLua.PushObject(L, o);
				ToLua.Push(L, arg0);
				// With 10 bytes arriving alongside the connection, Lua receives the socket, the
				// buffer and 10, and the callback returns 3.
				LuaDLL.lua_pushinteger(L, arg1);
				return 3;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.EndAccept");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes nothing: success is the absence of an error. A connect that failed in the background
	/// is rethrown by EndConnect and reported through the catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndConnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
			obj.EndConnect(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Completes BeginDisconnect; like EndConnect it returns no values and reports failure only by
	/// throwing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndDisconnect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
			obj.EndDisconnect(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two arguments return the received byte count. Three arguments treat slot 3 as an unread
	/// placeholder for the out SocketError and add that code as a second result. Per .NET, a count
	/// of 0 on a stream socket means the peer has closed its side.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndReceive(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
				int o = obj.EndReceive(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
				System.Net.Sockets.SocketError arg1;
				int o = obj.EndReceive(arg0, out arg1);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg1);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.EndReceive");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly three arguments. The EndPoint in slot 3 is a ref seed, normally of the socket's
	/// address family, that .NET replaces with the sender's address; both the byte count and that
	/// updated endpoint are pushed, because Lua cannot see a ref assignment any other way.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndReceiveFrom(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
			System.Net.EndPoint arg1 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 3);
			int o = obj.EndReceiveFrom(arg0, ref arg1);
			LuaDLL.lua_pushinteger(L, o);
			ToLua.PushObject(L, arg1);
			return 2;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same layout as EndReceive: 2 arguments return the number of bytes sent, 3 treat slot 3 as
	/// the out placeholder and add the SocketError.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndSend(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
				int o = obj.EndSend(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
				System.Net.Sockets.SocketError arg1;
				int o = obj.EndSend(arg0, out arg1);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg1);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.EndSend");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Completes BeginSendFile; returns no values.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndSendFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
			obj.EndSendFile(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Completes BeginSendTo and pushes the number of bytes sent; exactly two arguments.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int EndSendTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			IAsyncResult arg0 = (IAsyncResult)ToLua.CheckObject<IAsyncResult>(L, 2);
			int o = obj.EndSendTo(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Three forms. Three arguments return the option as a boxed object through ToLua.Push. Four
	/// arguments with a number in slot 4 ask for that many bytes and return a new byte array. Four
	/// arguments with a byte array in slot 4 let .NET write the option value into that array and
	/// return no results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSocketOption(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				object o = obj.GetSocketOption(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				// A length of 4.0 from Lua becomes 4, and .NET returns a 4-byte array holding the
				// option value.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				byte[] o = obj.GetSocketOption(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[]>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				byte[] arg2 = ToLua.CheckByteBuffer(L, 4);
				// This .NET overload is void, so 0 results are returned and the option value is
				// only in the array obtained from slot 4.
				obj.GetSocketOption(arg0, arg1, arg2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.GetSocketOption");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Raw control-code call with exactly four arguments: the int code, an input byte array and an
	/// output byte array. The pushed integer is the number of bytes .NET wrote into the output
	/// array.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IOControl(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			byte[] arg1 = ToLua.CheckByteBuffer(L, 3);
			byte[] arg2 = ToLua.CheckByteBuffer(L, 4);
			int o = obj.IOControl(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The backlog is truncated to int. Per .NET, the socket must already be bound before Listen,
	/// otherwise it throws and the catch reports it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Listen(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.Listen(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Waits up to the given number of microseconds for the state named by SelectMode and pushes
	/// whether it holds; 1000000 is one second, and per .NET a negative value waits without limit.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Poll(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Net.Sockets.SelectMode arg1 = (System.Net.Sockets.SelectMode)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SelectMode));
			bool o = obj.Poll(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The most overloaded callback. Counts 2, 3 and 4 are each shared by several .NET overloads,
	/// so TypeChecker probes from slot 2 onward choose between a list of ArraySegment buffers and a
	/// byte array. Counts 5 and 6 are unique and read with checked getters. Every branch pushes the
	/// number of bytes received, and the 4-argument list form and the 6-argument form add the
	/// SocketError as a second result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Receive(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// Read with the unchecked ToObject because the CheckTypes probe has already
				// matched the segment list type.
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				int o = obj.Receive(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<byte[]>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				// Received data is written into the array read from slot 2; only the count is
				// pushed.
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int o = obj.Receive(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>, System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				int o = obj.Receive(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<byte[], System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				int o = obj.Receive(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[], int, System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				System.Net.Sockets.SocketFlags arg2 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 4);
				int o = obj.Receive(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>, System.Net.Sockets.SocketFlags, LuaOut<System.Net.Sockets.SocketError>>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				System.Net.Sockets.SocketError arg2;
				int o = obj.Receive(arg0, arg1, out arg2);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				// Offset then size, both truncated: with a 100-byte buffer, offset 90 and size 10
				// fill the last ten bytes, while size 11 overruns and .NET throws.
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				int o = obj.Receive(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				// Only declared for the out parameter; slot 6 is counted but never read.
				System.Net.Sockets.SocketError arg4;
				int o = obj.Receive(arg0, arg1, arg2, arg3, out arg4);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg4);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.Receive");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync; on completion the args object holds both the data
	/// and the sender's endpoint.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReceiveFromAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.ReceiveFromAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Counts 3 to 6 map one-to-one to .NET overloads that add, in turn, flags, then size, then an
	/// offset ahead of size, with the ref EndPoint always last. Each branch pushes the byte count
	/// and the EndPoint as .NET left it after the receive, the sender's address.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReceiveFrom(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.EndPoint arg1 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 3);
				int o = obj.ReceiveFrom(arg0, ref arg1);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushObject(L, arg1);
				return 2;
			}
			else if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg2 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 4);
				int o = obj.ReceiveFrom(arg0, arg1, ref arg2);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushObject(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Net.Sockets.SocketFlags arg2 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 4, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg3 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 5);
				int o = obj.ReceiveFrom(arg0, arg1, arg2, ref arg3);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushObject(L, arg3);
				return 2;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg4 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 6);
				int o = obj.ReceiveFrom(arg0, arg1, arg2, arg3, ref arg4);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.PushObject(L, arg4);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.ReceiveFrom");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same dispatch shape as Receive, with the same probe order and slot layout, including the
	/// LuaOut marker in the 4-argument list form and the unread sixth slot. The pushed integer is
	/// the number of bytes .NET reports as sent.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				int o = obj.Send(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<byte[]>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int o = obj.Send(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>, System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				int o = obj.Send(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<byte[], System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				int o = obj.Send(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[], int, System.Net.Sockets.SocketFlags>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 3);
				System.Net.Sockets.SocketFlags arg2 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 4);
				int o = obj.Send(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Collections.Generic.IList<System.ArraySegment<byte>>, System.Net.Sockets.SocketFlags, LuaOut<System.Net.Sockets.SocketError>>(L, 2))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Collections.Generic.IList<System.ArraySegment<byte>> arg0 = (System.Collections.Generic.IList<System.ArraySegment<byte>>)ToLua.ToObject(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.ToObject(L, 3);
				System.Net.Sockets.SocketError arg2;
				int o = obj.Send(arg0, arg1, out arg2);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg2);
				return 2;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				int o = obj.Send(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				System.Net.Sockets.SocketError arg4;
				int o = obj.Send(arg0, arg1, arg2, arg3, out arg4);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.Push(L, arg4);
				return 2;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.Send");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two arguments send a file by path; five add a buffer before the file, a buffer after it and
	/// TransmitFileOptions. Neither form pushes a result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendFile(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				obj.SendFile(arg0);
				return 0;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				string arg0 = ToLua.CheckString(L, 2);
				byte[] arg1 = ToLua.CheckByteBuffer(L, 3);
				byte[] arg2 = ToLua.CheckByteBuffer(L, 4);
				System.Net.Sockets.TransmitFileOptions arg3 = (System.Net.Sockets.TransmitFileOptions)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.TransmitFileOptions));
				obj.SendFile(arg0, arg1, arg2, arg3);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.SendFile");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync; the destination endpoint travels inside the args
	/// object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendToAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.SendToAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Layout matches ReceiveFrom, but the endpoint is a plain destination rather than ref, so only
	/// the byte count is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendTo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.EndPoint arg1 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 3);
				int o = obj.SendTo(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				System.Net.Sockets.SocketFlags arg1 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg2 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 4);
				int o = obj.SendTo(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 5)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Net.Sockets.SocketFlags arg2 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 4, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg3 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 5);
				int o = obj.SendTo(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 6)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				byte[] arg0 = ToLua.CheckByteBuffer(L, 2);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
				System.Net.Sockets.SocketFlags arg3 = (System.Net.Sockets.SocketFlags)ToLua.CheckObject(L, 5, typeof(System.Net.Sockets.SocketFlags));
				System.Net.EndPoint arg4 = (System.Net.EndPoint)ToLua.CheckObject<System.Net.EndPoint>(L, 6);
				int o = obj.SendTo(arg0, arg1, arg2, arg3, arg4);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.SendTo");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// All four forms take four arguments, so the type of slot 4 decides: bool, then int, then
	/// byte[], then any object such as a LingerOption. The object probe is the broadest and is
	/// tried last; moved earlier, it would send booleans and numbers to the object overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSocketOption(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4 && TypeChecker.CheckTypes<bool>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				// Read unchecked because the bool probe has just matched slot 4.
				bool arg2 = LuaDLL.lua_toboolean(L, 4);
				obj.SetSocketOption(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<int>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				// An option value of 1.5 from Lua becomes 1 after truncation.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				obj.SetSocketOption(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<byte[]>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				byte[] arg2 = ToLua.CheckByteBuffer(L, 4);
				obj.SetSocketOption(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<object>(L, 4))
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				System.Net.Sockets.SocketOptionLevel arg0 = (System.Net.Sockets.SocketOptionLevel)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketOptionLevel));
				System.Net.Sockets.SocketOptionName arg1 = (System.Net.Sockets.SocketOptionName)ToLua.CheckObject(L, 3, typeof(System.Net.Sockets.SocketOptionName));
				// ToVarObject passes the slot 4 value through as an object, and .NET decides from
				// its runtime type whether the option accepts it.
				System.Object arg2 = ToLua.ToVarObject(L, 4);
				obj.SetSocketOption(arg0, arg1, arg2);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.SetSocketOption");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One argument closes at once. Two arguments pass a timeout in seconds, truncated to int, that
	/// .NET uses to let queued data go out before the socket is released.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Close(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				obj.Close();
				return 0;
			}
			else if (count == 2)
			{
				System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				obj.Close(arg0);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: System.Net.Sockets.Socket.Close");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync, for a receive into the buffer configured on the
	/// args object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReceiveAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.ReceiveAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same true/false contract as AcceptAsync, for a send from the buffer configured on the args
	/// object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SendAsync(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketAsyncEventArgs arg0 = (System.Net.Sockets.SocketAsyncEventArgs)ToLua.CheckObject<System.Net.Sockets.SocketAsyncEventArgs>(L, 2);
			bool o = obj.SendAsync(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Disables sending, receiving or both, as chosen by the SocketShutdown enum in slot 2, without
	/// releasing the socket; Close is still needed afterwards.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Shutdown(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)ToLua.CheckObject<System.Net.Sockets.Socket>(L, 1);
			System.Net.Sockets.SocketShutdown arg0 = (System.Net.Sockets.SocketShutdown)ToLua.CheckObject(L, 2, typeof(System.Net.Sockets.SocketShutdown));
			obj.Shutdown(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Property getters share one pattern. Slot 1 is read with the unchecked ToObject and cast to
	/// Socket, so a nil receiver yields null and the property access throws, while a non-socket
	/// value fails the cast. Available is the number of bytes already received and waiting to be
	/// read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Available(IntPtr L)
	{
		// Declared outside the try so the catch can hand whatever was read, null for a nil
		// receiver, to toluaL_exception with a message naming the property.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int ret = obj.Available;
			LuaDLL.lua_pushinteger(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Available on a nil value");
		}
	}

	/// <summary>
	/// Per .NET, DontFragment applies to IPv4 sockets only; other families throw, and the catch
	/// turns that into a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DontFragment(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.DontFragment;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DontFragment on a nil value");
		}
	}

	/// <summary>
	/// Per .NET, broadcast applies to datagram sockets, so reading it on a stream socket throws.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EnableBroadcast(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.EnableBroadcast;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index EnableBroadcast on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ExclusiveAddressUse(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.ExclusiveAddressUse;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ExclusiveAddressUse on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsBound(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.IsBound;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsBound on a nil value");
		}
	}

	/// <summary>
	/// The LingerOption is pushed as an object rather than as a pair of numbers, so Lua reads its
	/// fields through that object's own binding.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LingerState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.Sockets.LingerOption ret = obj.LingerState;
			ToLua.PushObject(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LingerState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MulticastLoopback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.MulticastLoopback;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MulticastLoopback on a nil value");
		}
	}

	/// <summary>
	/// The OS handle is an IntPtr, so it is pushed as light userdata, a bare pointer value with no
	/// per-value metatable, rather than as a wrapped object.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Handle(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.IntPtr ret = obj.Handle;
			LuaDLL.lua_pushlightuserdata(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Handle on a nil value");
		}
	}

	/// <summary>
	/// Per .NET, LocalEndPoint is null until the socket is bound or connected, so the value pushed
	/// before Bind is null.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LocalEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.EndPoint ret = obj.LocalEndPoint;
			ToLua.PushObject(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LocalEndPoint on a nil value");
		}
	}

	/// <summary>
	/// Enum values go through ToLua.Push rather than PushObject, the same path used for SocketError
	/// results in the callbacks above.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SocketType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.Sockets.SocketType ret = obj.SocketType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SocketType on a nil value");
		}
	}

	/// <summary>
	/// Milliseconds; per .NET, 0 or -1 mean no timeout for blocking sends.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SendTimeout(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int ret = obj.SendTimeout;
			LuaDLL.lua_pushinteger(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SendTimeout on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ReceiveTimeout(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int ret = obj.ReceiveTimeout;
			LuaDLL.lua_pushinteger(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReceiveTimeout on a nil value");
		}
	}

	/// <summary>
	/// Static property, so no receiver is read and the catch uses the plain two-argument
	/// toluaL_exception.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SupportsIPv4(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L,System.Net.Sockets.Socket.SupportsIPv4); 
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OSSupportsIPv6(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L,System.Net.Sockets.Socket.OSSupportsIPv6); 
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AddressFamily(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.Sockets.AddressFamily ret = obj.AddressFamily;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AddressFamily on a nil value");
		}
	}

	/// <summary>
	/// Reflects the blocking mode that Accept, Receive and Send follow; see the matching setter
	/// below.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Blocking(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.Blocking;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Blocking on a nil value");
		}
	}

	/// <summary>
	/// Per .NET, Connected reflects the state as of the last completed operation, not a live probe
	/// of the peer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Connected(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.Connected;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Connected on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ProtocolType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.Sockets.ProtocolType ret = obj.ProtocolType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ProtocolType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NoDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool ret = obj.NoDelay;
			LuaDLL.lua_pushboolean(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoDelay on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ReceiveBufferSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int ret = obj.ReceiveBufferSize;
			LuaDLL.lua_pushinteger(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReceiveBufferSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SendBufferSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int ret = obj.SendBufferSize;
			LuaDLL.lua_pushinteger(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SendBufferSize on a nil value");
		}
	}

	/// <summary>
	/// Ttl is a short and is pushed with lua_pushnumber rather than lua_pushinteger; a TTL of 64
	/// reads as 64 either way.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Ttl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			short ret = obj.Ttl;
			LuaDLL.lua_pushnumber(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Ttl on a nil value");
		}
	}

	/// <summary>
	/// Per .NET, RemoteEndPoint is null until the socket is connected.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_RemoteEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.EndPoint ret = obj.RemoteEndPoint;
			ToLua.PushObject(L,ret); 
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index RemoteEndPoint on a nil value");
		}
	}
	/// <summary>
	/// Setters share the getter pattern: slot 1 is the receiver read unchecked, slot 2 the new
	/// value read with a checked getter, and nothing is pushed, so 0 is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_DontFragment(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.DontFragment = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index DontFragment on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_EnableBroadcast(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.EnableBroadcast = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index EnableBroadcast on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ExclusiveAddressUse(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.ExclusiveAddressUse = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ExclusiveAddressUse on a nil value");
		}
	}

	/// <summary>
	/// Slot 2 must be a LingerOption object; it is handed to .NET as is.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_LingerState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			System.Net.Sockets.LingerOption arg0 = (System.Net.Sockets.LingerOption)ToLua.CheckObject<System.Net.Sockets.LingerOption>(L, 2);
			obj.LingerState = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LingerState on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_MulticastLoopback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.MulticastLoopback = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index MulticastLoopback on a nil value");
		}
	}

	/// <summary>
	/// The timeout is in milliseconds and truncated to int, so 2500.9 sets 2500.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SendTimeout(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SendTimeout = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SendTimeout on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ReceiveTimeout(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ReceiveTimeout = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReceiveTimeout on a nil value");
		}
	}

	/// <summary>
	/// Switching Blocking off makes Accept, Receive and Send throw on would-block conditions
	/// instead of waiting, so Lua callers must expect errors from those callbacks.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Blocking(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.Blocking = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Blocking on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NoDelay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.NoDelay = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoDelay on a nil value");
		}
	}

	/// <summary>
	/// Truncated to int like the other size properties; per .NET, a negative size throws and is
	/// reported through the catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ReceiveBufferSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.ReceiveBufferSize = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReceiveBufferSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SendBufferSize(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SendBufferSize = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SendBufferSize on a nil value");
		}
	}

	/// <summary>
	/// The Lua number is truncated to short, so 64.9 becomes 64; per .NET, values below 0 or above
	/// 255 throw an exception that the catch reports.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Ttl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Net.Sockets.Socket obj = (System.Net.Sockets.Socket)o;
			short arg0 = (short)LuaDLL.luaL_checknumber(L, 2);
			obj.Ttl = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Ttl on a nil value");
		}
	}
}
