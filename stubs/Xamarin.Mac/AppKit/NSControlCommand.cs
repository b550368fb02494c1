// Stand-in for AppKit.NSControlCommand: the handler a text field asks before running an editing
// command (returns true when it handled the command).
using ObjCRuntime;

namespace AppKit
{
	public delegate bool NSControlCommand(NSControl control, NSTextView textView, Selector commandSelector);
}
