// Stand-in for macOS's loader finding /System/Library/Frameworks/Cocoa.framework/Cocoa: compiled into the
// program (not into Xamarin.Mac), it points the program's DllImport of that path at libCocoa.so (Cocoa.c),
// which ships beside the program. A module initializer, so it is in place before Main runs.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ObjCRuntime
{
	static class CocoaFramework
	{
		const string Path = "/System/Library/Frameworks/Cocoa.framework/Cocoa";

		[ModuleInitializer]
		internal static void Register()
		{
			NativeLibrary.SetDllImportResolver(typeof(CocoaFramework).Assembly, (name, assembly, searchPath) =>
				name == Path ? NativeLibrary.Load("Cocoa", assembly, searchPath) : IntPtr.Zero);
		}
	}
}
