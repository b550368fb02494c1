// Stand-in for macOS's loader finding /System/Library/Frameworks/Cocoa.framework/Cocoa, IOKit.framework/IOKit
// and /usr/lib/libSystem.dylib: compiled into the program (not into Xamarin.Mac), it points the program's
// DllImports of those paths at libCocoa.so (Cocoa.c), which ships beside the program. A module initializer,
// so it is in place before Main runs.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ObjCRuntime
{
	static class CocoaFramework
	{
		static readonly string[] Paths =
		{
			"/System/Library/Frameworks/Cocoa.framework/Cocoa",
			"/System/Library/Frameworks/IOKit.framework/IOKit",
			"/usr/lib/libSystem.dylib"
		};

		[ModuleInitializer]
		internal static void Register()
		{
			NativeLibrary.SetDllImportResolver(typeof(CocoaFramework).Assembly, (name, assembly, searchPath) =>
				Array.IndexOf(Paths, name) >= 0 ? NativeLibrary.Load("Cocoa", assembly, searchPath) : IntPtr.Zero);
		}
	}
}
