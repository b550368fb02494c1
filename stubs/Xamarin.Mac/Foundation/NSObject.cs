// Stand-in for Foundation.NSObject: the root object of the host frameworks. Its handle is a stand-in number,
// given out when first asked for, that ObjCRuntime.Runtime maps back to the object.
using System;
using System.Reflection;
using AppKit;
using CoreText;
using ObjCRuntime;

namespace Foundation
{
	[Register("NSObject", true)]
	public class NSObject : INativeObject, IDisposable
	{
		IntPtr handle;
		bool disposed;

		public NSObject()
		{
		}

		public NSObject(NSObjectFlag x)
		{
			IsDirectBinding = true;
		}

		protected internal NSObject(IntPtr handle)
		{
			IsDirectBinding = true;
			InitializeHandle(handle, null);
		}

		public NSObject(NSCoder coder) : this()
		{
		}

		public IntPtr Handle
		{
			get
			{
				if (handle == IntPtr.Zero && !disposed)
					InitializeHandle(IntPtr.Zero, null);
				return handle;
			}
		}

		/// <summary>The stand-in has no separate superclass object: sends to super go to the same handle.</summary>
		public IntPtr SuperHandle => Handle;

		public virtual IntPtr ClassHandle => IntPtr.Zero;

		protected internal bool IsDirectBinding { get; set; } = true;

		protected void InitializeHandle(IntPtr handle, string initSelector)
		{
			if (handle == IntPtr.Zero)
				handle = Runtime.NewHandle();
			this.handle = handle;
			Runtime.Register(this);
		}

		/// <summary>
		/// Registers a key-value observer. The stand-in's objects post no key-value changes (AVPlayerItem's duration
		/// excepted), so the observer is never called; disposing the result ends the observation.
		/// </summary>
		public virtual IDisposable AddObserver(string key, NSKeyValueObservingOptions options, Action<NSObservedChange> observer) =>
			new Observation();

		sealed class Observation : IDisposable
		{
			public void Dispose()
			{
			}
		}

		/// <summary>
		/// Whether the object answers the selector: a member exported under it, or (by the selector naming rule) a
		/// public method or property it names ("name" or "setName:").
		/// </summary>
		public virtual bool RespondsToSelector(Selector sel)
		{
			var name = sel?.Name;
			if (string.IsNullOrEmpty(name))
				return false;
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (var method in GetType().GetMethods(all))
				if (method.GetCustomAttribute<ExportAttribute>()?.Selector == name)
					return true;
			var setter = name.StartsWith("set", StringComparison.Ordinal) && name.EndsWith(":", StringComparison.Ordinal);
			var member = setter ? name.Substring(3, name.Length - 4) : name.TrimEnd(':');
			foreach (var property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
				if (string.Equals(property.Name, member, StringComparison.OrdinalIgnoreCase) && (setter ? property.CanWrite : property.CanRead))
					return true;
			return !setter && GetType().GetMethod(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase) != null;
		}

		/// <summary>Wraps a managed value as the object the frameworks would bridge it to.</summary>
		public static NSObject FromObject(object obj)
		{
			switch (obj)
			{
				case null:
					return null;
				case NSObject o:
					return o;
				case string s:
					return new NSString(s);
				case int i:
					return new NSNumber(i);
				case CTFont font:
					// A CoreText font and an AppKit font are the same object on macOS.
					return NSFont.FromFontName(font.PostScriptName, font.Size);
				case INativeObject native:
					return Runtime.GetNSObject(native.Handle);
				default:
					throw new ArgumentException($"Cannot convert a {obj.GetType()} to an NSObject.", nameof(obj));
			}
		}

		/// <summary>Called once the object has been loaded from a nib (the stand-in loads none, so only callers run it).</summary>
		public virtual void AwakeFromNib()
		{
		}

		public void InvokeOnMainThread(Action action) => MainLoop.Send(action);

		public void BeginInvokeOnMainThread(Action action) => MainLoop.Post(action);

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			disposed = true;
			if (handle != IntPtr.Zero)
			{
				Runtime.Unregister(handle);
				handle = IntPtr.Zero;
			}
		}
	}
}
