// Generated classes for the SDK's model objects: AffirmCreditCard and AffirmItem (the
// generator's output for the input interfaces in ValvoDor/AffirmCreditCard.cs and
// ValvoDor/AffirmItem.cs), and the parts of the JSON-able model classes the generator writes
// beside them (constructors and the required toJSONDictionary), written the way their
// neighbours are.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Foundation;
using ObjCRuntime;

namespace ValvoDor {
	[Register ("AffirmCreditCard", true)]
	public partial class AffirmCreditCard : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("AffirmCreditCard");

		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCreditCard () {}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmCreditCard () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmCreditCard (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmCreditCard (NativeHandle handle) : base (handle) {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSDate ExpiredDate {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setExpiredDate:", ArgumentSemantic.Copy)]
			set {
				if (value == null)
					throw new ArgumentNullException ("value");
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setExpiredDate:"), value.Handle);
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setExpiredDate:"), value.Handle);
				}
			}
		}
	}

	[Register ("AffirmItem", true)]
	public partial class AffirmItem : NSObject, IAffirmJSONifiable, INativeObject, IDisposable, INSCopying {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("AffirmItem");

		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmItem () {}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public override NativeHandle ClassHandle { get { return class_ptr; } }
	}

	// The parts each JSON-able model class gets from the generator: its constructors and the
	// protocol's required toJSONDictionary.
	public partial class AffirmItem {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmItem () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmItem (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmItem (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSMutableDictionary ToJSONDictionary ()
		{
			if (IsDirectBinding) {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("toJSONDictionary")))!;
			} else {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("toJSONDictionary")))!;
			}
		}
	}

	public partial class AffirmBillingDetail {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmBillingDetail () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmBillingDetail (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmBillingDetail (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSMutableDictionary ToJSONDictionary ()
		{
			if (IsDirectBinding) {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("toJSONDictionary")))!;
			} else {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("toJSONDictionary")))!;
			}
		}
	}

	public partial class AffirmCheckout {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmCheckout () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmCheckout (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmCheckout (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSMutableDictionary ToJSONDictionary ()
		{
			if (IsDirectBinding) {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("toJSONDictionary")))!;
			} else {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("toJSONDictionary")))!;
			}
		}
	}

	public partial class AffirmShippingDetail {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmShippingDetail () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmShippingDetail (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmShippingDetail (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSMutableDictionary ToJSONDictionary ()
		{
			if (IsDirectBinding) {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("toJSONDictionary")))!;
			} else {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("toJSONDictionary")))!;
			}
		}
	}

	public partial class AffirmProduct {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmProduct () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmProduct (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmProduct (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("toJSONDictionary")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSMutableDictionary ToJSONDictionary ()
		{
			if (IsDirectBinding) {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("toJSONDictionary")))!;
			} else {
				return Runtime.GetNSObject<NSMutableDictionary> (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("toJSONDictionary")))!;
			}
		}
	}

	// The constructors of the request and response base classes.
	public partial class AffirmRequest {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmRequest () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmRequest (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmRequest (NativeHandle handle) : base (handle) {}
	}

	public partial class AffirmResponse {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmResponse () : base (NSObjectFlag.Empty)
		{
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend (this.Handle, Selector.GetHandle ("init")), "init");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper (this.SuperHandle, Selector.GetHandle ("init")), "init");
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmResponse (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmResponse (NativeHandle handle) : base (handle) {}
	}
}
