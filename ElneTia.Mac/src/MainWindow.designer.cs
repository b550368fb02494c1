using Foundation;
using System.CodeDom.Compiler;

namespace ElneTia.Mac
{
	[Register ("MainWindow")]
	partial class MainWindow
	{
	}
	
	[Register ("MainWindowController")]
	partial class MainWindowController
	{
	}
}
