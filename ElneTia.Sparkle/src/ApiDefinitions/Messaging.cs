using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Foundation;
using ObjCRuntime;
using ElneTia.Sparkle;

namespace ApiDefinitions
{
	/// <summary>
	/// The message-send entry points the binding calls (objc_msgSend and objc_msgSendSuper in the
	/// shapes it uses). There is no Objective-C runtime here: a send goes to the framework
	/// stand-in's object registered under the receiver's handle. The stand-in has no separate
	/// superclass object, so a send to super is the same send.
	/// </summary>
	static class Messaging
	{
		internal static readonly Assembly this_assembly = typeof(Messaging).Assembly;

		static readonly string[] selectorNames =
		{
			"init", "items", "httpHeaders", "setHttpHeaders:", "userAgentString", "setUserAgentString:",
			"sharedUpdater", "automaticallyChecksForUpdates", "setAutomaticallyChecksForUpdates:",
			"automaticallyDownloadsUpdates", "setAutomaticallyDownloadsUpdates:", "checkForUpdatesInBackground",
		};

		static readonly Dictionary<IntPtr, string> selectors = selectorNames.ToDictionary(ObjCRuntime.Selector.GetHandle);

		static readonly object gate = new object();

		// Framework objects by handle, the handle of each, and the binding objects made for them.
		static readonly Dictionary<IntPtr, object> natives = new Dictionary<IntPtr, object>();
		static readonly Dictionary<object, IntPtr> handles = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<IntPtr, NSObject> peers = new Dictionary<IntPtr, NSObject>();

		// The last object each receiver answered for a selector, kept alive as an autorelease pool would.
		static readonly Dictionary<(IntPtr, IntPtr), NSObject> results = new Dictionary<(IntPtr, IntPtr), NSObject>();

		public static IntPtr IntPtr_objc_msgSend(IntPtr receiver, IntPtr selector) => (IntPtr)Send(receiver, selector, null);

		public static IntPtr IntPtr_objc_msgSendSuper(IntPtr receiver, IntPtr selector) => IntPtr_objc_msgSend(receiver, selector);

		public static void void_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1) => Send(receiver, selector, arg1);

		public static void void_objc_msgSendSuper_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1) => Send(receiver, selector, arg1);

		public static bool bool_objc_msgSend(IntPtr receiver, IntPtr selector) => (bool)Send(receiver, selector, null);

		public static bool bool_objc_msgSendSuper(IntPtr receiver, IntPtr selector) => bool_objc_msgSend(receiver, selector);

		public static void void_objc_msgSend_bool(IntPtr receiver, IntPtr selector, bool arg1) => Send(receiver, selector, arg1);

		public static void void_objc_msgSendSuper_bool(IntPtr receiver, IntPtr selector, bool arg1) => Send(receiver, selector, arg1);

		public static void void_objc_msgSend(IntPtr receiver, IntPtr selector) => Send(receiver, selector, null);

		public static void void_objc_msgSendSuper(IntPtr receiver, IntPtr selector) => Send(receiver, selector, null);

		static object Send(IntPtr receiver, IntPtr selector, object argument)
		{
			selectors.TryGetValue(selector, out var name);
			lock (gate)
			{
				// "init" answers the receiver itself; a binding constructor's receiver has no handle
				// yet, and InitializeHandle then gives it one.
				if (name == "init")
					return receiver;
				if (receiver == Class.GetHandle("SUUpdater") && name == "sharedUpdater")
					return Peer(global::Sparkle.SUUpdater.SharedUpdater, handle => new ElneTia.Sparkle.SUUpdater(handle));

				switch (Target(receiver))
				{
					case global::Sparkle.SUUpdater updater:
						switch (name)
						{
							case "automaticallyChecksForUpdates":
								return updater.AutomaticallyChecksForUpdates;
							case "setAutomaticallyChecksForUpdates:":
								updater.AutomaticallyChecksForUpdates = (bool)argument;
								return null;
							case "automaticallyDownloadsUpdates":
								return updater.AutomaticallyDownloadsUpdates;
							case "setAutomaticallyDownloadsUpdates:":
								updater.AutomaticallyDownloadsUpdates = (bool)argument;
								return null;
							case "checkForUpdatesInBackground":
								updater.CheckForUpdatesInBackground();
								return null;
						}
						break;
					case global::Sparkle.SUAppcast appcast:
						switch (name)
						{
							case "items":
								var items = appcast.Items.Select(item => Runtime.GetNSObject(Peer(item, handle => new ElneTia.Sparkle.SUAppcastItem(handle))));
								return Keep(receiver, selector, NSArray.FromNSObjects(items.ToArray()));
							case "httpHeaders":
								return appcast.HttpHeaders?.Handle ?? IntPtr.Zero;
							case "setHttpHeaders:":
								appcast.HttpHeaders = Runtime.GetNSObject<NSDictionary>((IntPtr)argument);
								return null;
							case "userAgentString":
								return appcast.UserAgentString == null ? IntPtr.Zero : Keep(receiver, selector, new NSString(appcast.UserAgentString));
							case "setUserAgentString:":
								appcast.UserAgentString = NSString.FromHandle((IntPtr)argument);
								return null;
						}
						break;
				}
				throw new InvalidOperationException($"unrecognized selector sent to 0x{receiver.ToInt64():x}: {name ?? selector.ToString()}");
			}
		}

		/// <summary>
		/// The framework object behind a handle. An instance made by a binding constructor gets its
		/// framework object on its first send, chosen by its class (the stand-in's alloc).
		/// </summary>
		static object Target(IntPtr receiver)
		{
			if (natives.TryGetValue(receiver, out var native))
				return native;
			if (Runtime.GetNSObject(receiver)?.ClassHandle == Class.GetHandle("SUAppcast"))
			{
				native = new global::Sparkle.SUAppcast();
				natives[receiver] = native;
				handles[native] = receiver;
			}
			return native;
		}

		/// <summary>
		/// The handle of a framework object, making its binding object the first time.
		/// </summary>
		static IntPtr Peer(object native, Func<IntPtr, NSObject> wrap)
		{
			if (!handles.TryGetValue(native, out var handle))
			{
				var peer = wrap(IntPtr.Zero);
				handle = peer.Handle;
				peers[handle] = peer;
				natives[handle] = native;
				handles[native] = handle;
			}
			return handle;
		}

		static IntPtr Keep(IntPtr receiver, IntPtr selector, NSObject result)
		{
			results[(receiver, selector)] = result;
			return result.Handle;
		}
	}
}
