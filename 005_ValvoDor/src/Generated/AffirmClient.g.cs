// Generated class for the SDK's AffirmClient (the generator's output for the input interface
// in ValvoDor/AffirmClient.cs), written the way its neighbours are.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Foundation;
using ObjCRuntime;

namespace ValvoDor {
	[Register ("AffirmClient", true)]
	public unsafe partial class AffirmClient : NSObject {
		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		static readonly NativeHandle class_ptr = Class.GetHandle ("AffirmClient");

		[MethodImpl (MethodImplOptions.NoInlining)]
		static AffirmClient () {}

		[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
		public override NativeHandle ClassHandle { get { return class_ptr; } }

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("init")]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public AffirmClient () : base (NSObjectFlag.Empty)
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
		protected AffirmClient (NSObjectFlag t) : base (t) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[EditorBrowsable (EditorBrowsableState.Advanced)]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		protected internal AffirmClient (NativeHandle handle) : base (handle) {}

		[MethodImpl (MethodImplOptions.NoInlining)]
		[Export ("send:handler:")]
		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		public static void Send (AffirmRequest request, [BlockProxy (typeof (Trampolines.NIDAffirmRequestHandler))] AffirmRequestHandler handler)
		{
			if (request == null)
				throw new ArgumentNullException ("request");
			if (handler == null)
				throw new ArgumentNullException ("handler");
			// The handler travels as a block whose trampoline turns the native response and
			// error back into managed objects.
			delegate* unmanaged<IntPtr, NativeHandle, NativeHandle, void> trampoline = &Trampolines.SDAffirmRequestHandler.Invoke;
			var block_handler = new BlockLiteral (trampoline, handler, typeof (Trampolines.SDAffirmRequestHandler), nameof (Trampolines.SDAffirmRequestHandler.Invoke));
			try {
				Messaging.void_objc_msgSend_IntPtr_BlockLiteral (class_ptr, Selector.GetHandle ("send:handler:"), request.Handle, &block_handler);
			} finally {
				block_handler.CleanupBlock ();
			}
		}
	}
}
