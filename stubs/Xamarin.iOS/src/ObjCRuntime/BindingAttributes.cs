// Stand-in for the attributes of ObjCRuntime and of the binding generator's input
// (BindingImpl, BaseType, Static, Abstract, NullAllowed, ArgumentSemantic, UserDelegateType...).
using System;

namespace ObjCRuntime
{
	[Flags]
	public enum BindingImplOptions
	{
		GeneratedCode = 1,
		Optimizable = 2,
	}

	// A class generated in parts carries it once per part.
	[AttributeUsage (AttributeTargets.All, AllowMultiple = true)]
	public sealed class BindingImplAttribute : Attribute
	{
		public BindingImplAttribute (BindingImplOptions options)
		{
			Options = options;
		}

		public BindingImplOptions Options { get; set; }
	}

	public enum ArgumentSemantic
	{
		None = -1,
		Assign = 0,
		Copy = 1,
		Retain = 2,
		Weak = 3,
		Strong = Retain,
		UnsafeUnretained = Assign,
	}

	[AttributeUsage (AttributeTargets.Delegate)]
	public sealed class UserDelegateTypeAttribute : Attribute
	{
		public UserDelegateTypeAttribute (Type userDelegateType)
		{
			UserDelegateType = userDelegateType;
		}

		public Type UserDelegateType { get; }
	}

	// Names the proxy type a generated method uses for a block parameter.
	[AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
	public sealed class BlockProxyAttribute : Attribute
	{
		public BlockProxyAttribute (Type type)
		{
			Type = type;
		}

		public Type Type { get; }
	}

	public enum PlatformName
	{
		None,
		MacOSX,
		iOS,
		WatchOS,
		TvOS,
		MacCatalyst,
	}

	[AttributeUsage (AttributeTargets.All, AllowMultiple = true)]
	public class IntroducedAttribute : Attribute
	{
		/// <summary>
		/// The platform, version numbers and message passed here are dropped in this stub and no
		/// property gives them back, unlike Xamarin.iOS, whose attribute keeps them for reading.
		/// </summary>
		public IntroducedAttribute (PlatformName platform, int majorVersion = 0, int minorVersion = 0, int subminorVersion = 0, string message = null)
		{
		}
	}
}

namespace Foundation
{
	// The binding generator's input attributes: on interfaces they describe the native API the
	// generator turns into classes; here they only let that input compile.
	[AttributeUsage (AttributeTargets.Interface | AttributeTargets.Class, AllowMultiple = true)]
	public sealed class BaseTypeAttribute : Attribute
	{
		public BaseTypeAttribute (Type t)
		{
			BaseType = t;
		}

		public Type BaseType { get; set; }
		public string Name { get; set; }
		public Type [] Events { get; set; }
		public string [] Delegates { get; set; }
		public bool KeepRefUntil { get; set; }
		public bool Singleton { get; set; }
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class StaticAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class AbstractAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class NullAllowedAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class InternalAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class SealedAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class DisableDefaultCtorAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class NewAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class DesignatedInitializerAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class WrapAttribute : Attribute
	{
		public WrapAttribute (string methodName)
		{
			MethodName = methodName;
		}

		public string MethodName { get; }
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class AsyncAttribute : Attribute { }

	[AttributeUsage (AttributeTargets.All)]
	public sealed class VerifyAttribute : Attribute
	{
		public VerifyAttribute (object hint) { }
	}

	[AttributeUsage (AttributeTargets.All)]
	public sealed class CategoryAttribute : Attribute { }
}
