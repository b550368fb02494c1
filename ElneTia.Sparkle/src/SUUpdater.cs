/*
 * Binds the Sparkle updater. Each member sends a cached selector through Messaging, which looks up
 * the framework object behind the receiver's handle and calls it. SharedUpdater asks the class for
 * its one instance, and the instance members forward gets, sets and the background check. Each
 * member sends directly when the object's type is declared in this assembly and to SuperHandle
 * otherwise.
 */
using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;

namespace ElneTia.Sparkle
{
	[Register("SUUpdater", true)]
	public class SUUpdater : NSObject
	{
		/// <summary>
		/// Selector and class handles are looked up once, when the type initializes, and then
		/// reused on every send.
		/// </summary>
		private static readonly IntPtr selAutomaticallyChecksForUpdatesHandle = ObjCRuntime.Selector.GetHandle("automaticallyChecksForUpdates");

		private static readonly IntPtr selSetAutomaticallyChecksForUpdates_Handle =
			ObjCRuntime.Selector.GetHandle("setAutomaticallyChecksForUpdates:");

		private static readonly IntPtr selAutomaticallyDownloadsUpdatesHandle = ObjCRuntime.Selector.GetHandle("automaticallyDownloadsUpdates");

		private static readonly IntPtr selSetAutomaticallyDownloadsUpdates_Handle =
			ObjCRuntime.Selector.GetHandle("setAutomaticallyDownloadsUpdates:");

		private static readonly IntPtr selCheckForUpdatesInBackgroundHandle = ObjCRuntime.Selector.GetHandle("checkForUpdatesInBackground");
		private static readonly IntPtr selSharedUpdaterHandle = ObjCRuntime.Selector.GetHandle("sharedUpdater");
		/// <summary>
		/// Receiver of the class-level sharedUpdater send and the value ClassHandle reports.
		/// </summary>
		private static readonly IntPtr class_ptr = ObjCRuntime.Class.GetHandle("SUUpdater");

		/// <summary>
		/// Messaging's Peer builds the shared updater's wrapper through this constructor.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal SUUpdater(IntPtr handle) : base(handle)
		{
			// True only when the runtime type lives in this assembly; a subclass from another
			// assembly gets false, so its sends go to SuperHandle.
			IsDirectBinding = GetType().Assembly == ApiDefinitions.Messaging.this_assembly;
		}

		public override IntPtr ClassHandle => class_ptr;

		/// <summary>
		/// The updater of the main bundle. The class method answers the same instance each time.
		/// </summary>
		public static SUUpdater SharedUpdater
		{
			[Export("sharedUpdater")]
			get
			{
				// Peer wraps the shared updater only on the first call, and every later call
				// returns that same handle.
				return Runtime.GetNSObject<SUUpdater>(ApiDefinitions.Messaging.IntPtr_objc_msgSend(class_ptr, selSharedUpdaterHandle));
			}
		}

		public virtual bool AutomaticallyChecksForUpdates
		{
			[Export("automaticallyChecksForUpdates")]
			get
			{
				if (IsDirectBinding)
				{
					return ApiDefinitions.Messaging.bool_objc_msgSend(Handle, selAutomaticallyChecksForUpdatesHandle);
				}
				else
				{
					// Messaging forwards a super send as the same send to the handle it is given.
					return ApiDefinitions.Messaging.bool_objc_msgSendSuper(SuperHandle, selAutomaticallyChecksForUpdatesHandle);
				}
			}
			[Export("setAutomaticallyChecksForUpdates:")]
			set
			{
				if (IsDirectBinding)
				{
					// The bool is boxed into Messaging's argument and cast back there before the
					// updater's setter gets it.
					ApiDefinitions.Messaging.void_objc_msgSend_bool(Handle, selSetAutomaticallyChecksForUpdates_Handle, value);
				}
				else
				{
					ApiDefinitions.Messaging.void_objc_msgSendSuper_bool(SuperHandle, selSetAutomaticallyChecksForUpdates_Handle, value);
				}
			}
		}

		/// <summary>
		/// Dispatches like AutomaticallyChecksForUpdates, with its own getter and setter selectors.
		/// </summary>
		public virtual bool AutomaticallyDownloadsUpdates
		{
			[Export("automaticallyDownloadsUpdates")]
			get
			{
				if (IsDirectBinding)
				{
					return ApiDefinitions.Messaging.bool_objc_msgSend(Handle, selAutomaticallyDownloadsUpdatesHandle);
				}
				else
				{
					return ApiDefinitions.Messaging.bool_objc_msgSendSuper(SuperHandle, selAutomaticallyDownloadsUpdatesHandle);
				}
			}
			[Export("setAutomaticallyDownloadsUpdates:")]
			set
			{
				if (IsDirectBinding)
				{
					ApiDefinitions.Messaging.void_objc_msgSend_bool(Handle, selSetAutomaticallyDownloadsUpdates_Handle, value);
				}
				else
				{
					ApiDefinitions.Messaging.void_objc_msgSendSuper_bool(SuperHandle, selSetAutomaticallyDownloadsUpdates_Handle, value);
				}
			}
		}

		[Export("checkForUpdatesInBackground")]
		public virtual void CheckForUpdatesInBackground()
		{
			if (IsDirectBinding)
			{
				// Messaging calls the updater's CheckForUpdatesInBackground and returns no result,
				// so this call does not wait for an answer.
				ApiDefinitions.Messaging.void_objc_msgSend(Handle, selCheckForUpdatesInBackgroundHandle);
			}
			else
			{
				ApiDefinitions.Messaging.void_objc_msgSendSuper(SuperHandle, selCheckForUpdatesInBackgroundHandle);
			}
		}
	}
}
