// Stand-in machinery (no AppKit counterpart): collects the strings that drawing calls would paint,
// so the host's "tree" command can show what each view draws.
using System.Collections.Generic;

namespace AppKit
{
	public static class DrawingRecorder
	{
		static List<string> current;

		/// <summary>Starts a new list; every string drawn until the next Begin or End is added to it.</summary>
		public static List<string> Begin()
		{
			current = new List<string>();
			return current;
		}

		/// <summary>Stops recording and hands back the list that was being filled.</summary>
		public static List<string> End()
		{
			var list = current;
			current = null;
			return list;
		}

		public static void Record(string text)
		{
			if (current != null && !string.IsNullOrEmpty(text))
				current.Add(text);
		}
	}
}
