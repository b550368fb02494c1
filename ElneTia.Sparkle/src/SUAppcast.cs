/*
 * Exposes the native Objective-C class SUAppcast to managed code as an NSObject subclass. Every
 * constructor and property sends an Objective-C message through the native handle. The selector
 * and class handles it uses are looked up once, when the type is first loaded. IsDirectBinding,
 * set in each constructor, chooses between a plain send to the instance and a send to the
 * superclass implementation; the latter is for managed subclasses defined in other assemblies.
 * Returned native objects are wrapped as an NSDictionary, an SUAppcastItem array or a managed
 * string.
 */
using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;

namespace ElneTia.Sparkle
{
	/// <summary>
	/// Maps this managed type onto the existing native class of the same name instead of
	/// registering a new Objective-C class.
	/// </summary>
	[Register("SUAppcast", true)]
	public class SUAppcast : NSObject, INSUrlDownloadDelegate
	{
		private const string selFetchAppcastFromURL_CompletionBlock_ = "fetchAppcastFromURL:completionBlock:";
		private const string selHttpHeaders = "httpHeaders";
		private const string selItems = "items";
		private const string selSetHttpHeaders_ = "setHttpHeaders:";
		private const string selSetUserAgentString_ = "setUserAgentString:";
		private const string selUserAgentString = "userAgentString";

		/// <summary>
		/// Cached in static fields so each property access skips a runtime selector lookup.
		/// </summary>
		private static readonly IntPtr selFetchAppcastFromURL_CompletionBlock_Handle =
			ObjCRuntime.Selector.GetHandle("fetchAppcastFromURL:completionBlock:");

		private static readonly IntPtr selHttpHeadersHandle = ObjCRuntime.Selector.GetHandle("httpHeaders");
		private static readonly IntPtr selItemsHandle = ObjCRuntime.Selector.GetHandle("items");

		private static readonly IntPtr selSetHttpHeaders_Handle =
			ObjCRuntime.Selector.GetHandle("setHttpHeaders:");

		private static readonly IntPtr selSetUserAgentString_Handle =
			ObjCRuntime.Selector.GetHandle("setUserAgentString:");

		private static readonly IntPtr selUserAgentStringHandle = ObjCRuntime.Selector.GetHandle("userAgentString");
		/// <summary>
		/// Returned by ClassHandle, so the runtime treats instances as the native SUAppcast class.
		/// </summary>
		private static readonly IntPtr class_ptr = ObjCRuntime.Class.GetHandle("SUAppcast");

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Export("init")]
		public SUAppcast() : base(NSObjectFlag.Empty)
		{
			// True only when the concrete type is declared in the binding assembly itself; a
			// subclass declared in any other assembly gets false.
			IsDirectBinding = GetType().Assembly == ApiDefinitions.Messaging.this_assembly;
			if (IsDirectBinding)
			{
				InitializeHandle(ApiDefinitions.Messaging.IntPtr_objc_msgSend(Handle, ObjCRuntime.Selector.GetHandle("init")), "init");
			}
			else
			{
				// For such subclasses, init is sent to the superclass, so the native SUAppcast
				// initializer runs rather than any override of it.
				InitializeHandle(ApiDefinitions.Messaging.IntPtr_objc_msgSendSuper(SuperHandle, ObjCRuntime.Selector.GetHandle("init")), "init");
			}
		}

		/// <summary>
		/// Passing the flag lets a subclass skip native allocation here and set up its handle
		/// itself.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected SUAppcast(NSObjectFlag t) : base(t)
		{
			IsDirectBinding = GetType().Assembly == ApiDefinitions.Messaging.this_assembly;
		}

		/// <summary>
		/// Wraps a native object that already exists, such as one returned by a message send,
		/// without sending init.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal SUAppcast(IntPtr handle) : base(handle)
		{
			IsDirectBinding = GetType().Assembly == ApiDefinitions.Messaging.this_assembly;
		}

		public override IntPtr ClassHandle => class_ptr;

		public virtual NSDictionary HttpHeaders
		{
			[Export("httpHeaders", ArgumentSemantic.Copy)]
			get
			{
				NSDictionary result;
				if (IsDirectBinding)
				{
					result = Runtime.GetNSObject<NSDictionary>(ApiDefinitions.Messaging.IntPtr_objc_msgSend(Handle, selHttpHeadersHandle));
				}
				else
				{
					result = Runtime.GetNSObject<NSDictionary>(ApiDefinitions.Messaging.IntPtr_objc_msgSendSuper(SuperHandle, selHttpHeadersHandle));
				}
				return result;
			}
			[Export("setHttpHeaders:", ArgumentSemantic.Copy)]
			set
			{
				// The native setter is handed value.Handle, so null is rejected before any message
				// is sent.
				if (value == null)
					throw new ArgumentNullException("value");
				if (IsDirectBinding)
				{
					ApiDefinitions.Messaging.void_objc_msgSend_IntPtr(Handle, selSetHttpHeaders_Handle, value.Handle);
				}
				else
				{
					ApiDefinitions.Messaging.void_objc_msgSendSuper_IntPtr(SuperHandle, selSetHttpHeaders_Handle, value.Handle);
				}
			}
		}

		public virtual SUAppcastItem[] Items
		{
			[Export("items", ArgumentSemantic.Copy)]
			get
			{
				SUAppcastItem[] result;
				if (IsDirectBinding)
				{
					// Turns the returned native array handle into managed SUAppcastItem wrappers.
					result = NSArray.ArrayFromHandle<SUAppcastItem>(ApiDefinitions.Messaging.IntPtr_objc_msgSend(Handle, selItemsHandle));
				}
				else
				{
					result = NSArray.ArrayFromHandle<SUAppcastItem>(ApiDefinitions.Messaging.IntPtr_objc_msgSendSuper(SuperHandle, selItemsHandle));
				}
				return result;
			}
		}

		public virtual string UserAgentString
		{
			[Export("userAgentString")]
			get
			{
				if (IsDirectBinding)
				{
					return NSString.FromHandle(ApiDefinitions.Messaging.IntPtr_objc_msgSend(Handle, selUserAgentStringHandle));
				}
				else
				{
					return NSString.FromHandle(ApiDefinitions.Messaging.IntPtr_objc_msgSendSuper(SuperHandle, selUserAgentStringHandle));
				}
			}
			[Export("setUserAgentString:")]
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// The string is copied into a temporary native NSString whose handle is passed on,
				// and it is released once the message has been sent.
				IntPtr arg_ptr_value = NSString.CreateNative(value);
				if (IsDirectBinding)
				{
					ApiDefinitions.Messaging.void_objc_msgSend_IntPtr(Handle, selSetUserAgentString_Handle, arg_ptr_value);
				}
				else
				{
					ApiDefinitions.Messaging.void_objc_msgSendSuper_IntPtr(SuperHandle, selSetUserAgentString_Handle, arg_ptr_value);
				}
				NSString.ReleaseNative(arg_ptr_value);
			}
		}
	}
}
