// Generated class for the SDK's AffirmCheckoutViewController (the generator's output for the
// input interface in ValvoDor/AffirmCheckoutViewController.cs), with the checkout-URL
// initializer the app calls, written the way its neighbours are.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor {
	[Register ("AffirmCheckoutViewController", true)]
	public partial class AffirmCheckoutViewController : AffirmBaseWebViewController {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("AffirmCheckoutViewController");

		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmCheckoutViewController () {}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected AffirmCheckoutViewController (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmCheckoutViewController (NativeHandle handle) : base (handle) {}

		/// <summary>
		/// Opens the checkout page at the given URL; the delegate hears how the checkout ends.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("initWithCheckoutURL:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmCheckoutViewController (string checkoutUrl) : base (NSObjectFlag.Empty)
		{
			if (checkoutUrl == null)
				throw new ArgumentNullException ("checkoutUrl");
			var nscheckoutUrl = NSString.CreateNative (checkoutUrl);
			IsDirectBinding = GetType ().Assembly == global::System.Reflection.Assembly.GetExecutingAssembly ();
			if (IsDirectBinding) {
				InitializeHandle (Messaging.IntPtr_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("initWithCheckoutURL:"), nscheckoutUrl), "initWithCheckoutURL:");
			} else {
				InitializeHandle (Messaging.IntPtr_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("initWithCheckoutURL:"), nscheckoutUrl), "initWithCheckoutURL:");
			}
			NSString.ReleaseNative (nscheckoutUrl);
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public IAffirmCheckoutDelegate Delegate {
			[MethodImpl (MethodImplOptions.NoInlining)]
			set { WeakDelegate = value as NSObject; }
		}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public virtual NSObject WeakDelegate {
			[MethodImpl (MethodImplOptions.NoInlining)]
			[Export ("setDelegate:", ArgumentSemantic.Weak)]
			set {
				if (IsDirectBinding) {
					Messaging.void_objc_msgSend_IntPtr (this.Handle, Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				} else {
					Messaging.void_objc_msgSendSuper_IntPtr (this.SuperHandle, Selector.GetHandle ("setDelegate:"), value.GetHandle ());
				}
			}
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected override void Dispose (bool disposing)
		{
			base.Dispose (disposing);
		}
	}

	public partial class AffirmBaseWebViewController {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmBaseWebViewController () : base (NSObjectFlag.Empty)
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
		protected AffirmBaseWebViewController (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmBaseWebViewController (NativeHandle handle) : base (handle) {}
	}

	/// <summary>
	/// The prequalification delegate protocol: the SDK reports here when one of its web pages
	/// fails.
	/// </summary>
	[Protocol (Name = "AffirmPrequalDelegate", WrapperType = typeof (AffirmPrequalDelegateWrapper))]
	[ProtocolMember (IsRequired = true, IsProperty = false, IsStatic = false, Name = "DidFailWithError", Selector = "webViewController:didFailWithError:", ParameterType = new Type [] { typeof (AffirmBaseWebViewController), typeof (NSError) }, ParameterByRef = new bool [] { false, false })]
	public interface IAffirmPrequalDelegate : INativeObject, IDisposable {
		[MethodImpl (MethodImplOptions.NoInlining)]
		[Foundation.Preserve (Conditional = true)]
		[Export ("webViewController:didFailWithError:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		void DidFailWithError (AffirmBaseWebViewController webViewController, NSError error);
	}

	internal sealed class AffirmPrequalDelegateWrapper : BaseWrapper, IAffirmPrequalDelegate, INativeObject, IDisposable {
		internal AffirmPrequalDelegateWrapper (IntPtr handle, bool owns) : base (handle, owns) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("webViewController:didFailWithError:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public void DidFailWithError (AffirmBaseWebViewController webViewController, NSError error)
		{
			Messaging.void_objc_msgSend_IntPtr_IntPtr (this.Handle, Selector.GetHandle ("webViewController:didFailWithError:"), webViewController.GetHandle (), error.GetHandle ());
		}
	}
}
