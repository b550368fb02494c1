using System;
using System.ComponentModel;
using ObjCRuntime;
using Foundation;

namespace ElneTia.Sparkle
{
	/// <summary>
	/// Wraps the framework's SUAppcastItem; instances come only from the framework (an appcast's
	/// items), so only the handle constructor exists.
	/// </summary>
	[Register("SUAppcastItem", true)]
	public class SUAppcastItem : NSObject
	{
		private static readonly IntPtr class_ptr = ObjCRuntime.Class.GetHandle("SUAppcastItem");

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected internal SUAppcastItem(IntPtr handle) : base(handle)
		{
			IsDirectBinding = GetType().Assembly == ApiDefinitions.Messaging.this_assembly;
		}

		public override IntPtr ClassHandle => class_ptr;
	}
}
