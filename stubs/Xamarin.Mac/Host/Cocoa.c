/* Stand-in for the one function the program's MainClass calls in macOS's Cocoa framework
   (/System/Library/Frameworks/Cocoa.framework/Cocoa): NSApplicationLoad, which readies Cocoa for use and
   answers YES. Built to libCocoa.so by Xamarin.Mac.csproj; CocoaFramework.cs points the program's
   DllImport of that path here. */
int NSApplicationLoad(void)
{
	return 1;
}
