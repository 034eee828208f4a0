// Stand-in for the Objective-C runtime's message send (objc_msgSend): a message goes to the
// native class a native stand-in library registered for the receiver's class, else to the
// managed method exported under the selector (directly, or through a protocol interface it
// implements), as the runtime calls into managed overrides.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Foundation;

namespace ObjCRuntime
{
	// A class of a native library, as its stand-in implements it.
	public interface INativeClass
	{
		// Whether instances (or, for a class message, the class) answer the selector.
		bool RespondsTo (string selector);

		// Runs the method for the selector on the receiver (null receiver: a class method).
		object Send (NSObject receiver, string selector, object [] arguments);
	}

	public static partial class Runtime
	{
		static readonly ConcurrentDictionary<string, INativeClass> nativeClasses = new ConcurrentDictionary<string, INativeClass> ();

		public static void RegisterNativeClass (string className, INativeClass implementation) => nativeClasses [className] = implementation;

		// The native class that answers the selector for this object: the nearest registered
		// class up its managed class chain.
		static INativeClass NativeClassFor (Type type, string selector)
		{
			for (var t = type; t is not null && t != typeof (object); t = t.BaseType) {
				var name = t.GetCustomAttribute<RegisterAttribute> (false)?.Name ?? t.Name;
				if (nativeClasses.TryGetValue (name, out var c) && c.RespondsTo (selector))
					return c;
			}
			return null;
		}

		public static bool TrySendNative (NSObject receiver, string selector, out object result, params object [] arguments)
		{
			result = null;
			if (receiver is null)
				return false;
			var c = NativeClassFor (receiver.GetType (), selector);
			if (c is null)
				return false;
			result = c.Send (receiver, selector, arguments);
			return true;
		}

		// objc_msgSend: the receiver is an object's handle, or a class handle for a class
		// message. Messages to nil answer nil.
		public static object SendMessage (IntPtr receiver, IntPtr selector, params object [] arguments)
		{
			var sel = Selector.FromHandle (selector)?.Name ?? throw new ArgumentException ("unknown selector " + selector);
			if (receiver == IntPtr.Zero)
				return null;
			var target = GetNSObject (receiver);
			if (target is null) {
				var className = Class.NameOf (receiver);
				if (className is not null && nativeClasses.TryGetValue (className, out var cls) && cls.RespondsTo (sel))
					return cls.Send (null, sel, arguments);
				throw new InvalidOperationException ("message " + sel + " sent to an unknown object " + receiver);
			}
			if (TrySendNative (target, sel, out var result, arguments))
				return result;
			var method = ExportedMethod (target.GetType (), sel);
			if (method is not null)
				return method.Invoke (target, ConvertArguments (method, arguments));
			if (sel == "init")
				return (IntPtr) target.Handle;
			throw new InvalidOperationException ("-[" + target.GetType ().Name + " " + sel + "]: unrecognized selector sent to instance " + receiver);
		}

		// objc_msgSendSuper: the message goes to the bound (native) class's implementation, not
		// to managed overrides.
		public static object SendSuperMessage (IntPtr receiver, IntPtr selector, params object [] arguments)
		{
			var sel = Selector.FromHandle (selector)?.Name ?? throw new ArgumentException ("unknown selector " + selector);
			var target = GetNSObject (receiver);
			if (target is null)
				return null;
			if (TrySendNative (target, sel, out var result, arguments))
				return result;
			if (sel == "init")
				return (IntPtr) target.Handle;
			return null;
		}

		static readonly ConcurrentDictionary<(Type, string), MethodInfo> exported = new ConcurrentDictionary<(Type, string), MethodInfo> ();

		// The managed method exported under the selector, on the class or on a protocol
		// interface the class implements.
		public static MethodInfo ExportedMethod (Type type, string selector) => exported.GetOrAdd ((type, selector), key => {
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = key.Item1; t is not null; t = t.BaseType)
				foreach (var m in t.GetMethods (all | BindingFlags.DeclaredOnly))
					if (m.GetCustomAttribute<ExportAttribute> (false)?.Selector == key.Item2)
						return m;
			foreach (var i in key.Item1.GetInterfaces ()) {
				var map = key.Item1.GetInterfaceMap (i);
				for (int n = 0; n < map.InterfaceMethods.Length; n++)
					if (map.InterfaceMethods [n].GetCustomAttribute<ExportAttribute> (false)?.Selector == key.Item2)
						return map.TargetMethods [n];
			}
			return null;
		});

		static object [] ConvertArguments (MethodInfo method, object [] arguments)
		{
			var ps = method.GetParameters ();
			var result = new object [ps.Length];
			for (int i = 0; i < ps.Length; i++) {
				var a = i < arguments.Length ? arguments [i] : null;
				var type = ps [i].ParameterType;
				if (a is NativeHandle nh)
					a = (IntPtr) nh;
				if (a is IntPtr p && !type.IsAssignableFrom (typeof (IntPtr)) && !type.IsValueType) {
					var o = GetNSObject (p);
					a = type == typeof (string) ? o?.ToString () : o;
				} else if (a is byte b && type == typeof (bool)) {
					a = b != 0;
				} else if (a is not null && type.IsEnum) {
					a = Enum.ToObject (type, a);
				}
				result [i] = a;
			}
			return result;
		}
	}
}

namespace ObjCRuntime
{
	// Calls a delegate as the runtime does: by selector, to the method the object exports under
	// it (declared with [Export], or implementing a protocol interface member); an object
	// without it is not asked, and the caller's default stands.
	static class Protocol
	{
		// Ask: a message whose answer is used (whenAbsent when the object does not export it);
		// Send: a message whose answer is not used. Two names, so a one-argument Send is never
		// taken for a default answer.
		public static T Ask<T> (NSObject target, string selector, T whenAbsent, params object [] arguments)
		{
			if (target is null)
				return whenAbsent;
			var method = Runtime.ExportedMethod (target.GetType (), selector);
			if (method is null)
				return whenAbsent;
			var result = method.Invoke (target, arguments);
			return result is T t ? t : whenAbsent;
		}

		public static void Send (NSObject target, string selector, params object [] arguments) => Ask<object> (target, selector, null, arguments);
	}
}
