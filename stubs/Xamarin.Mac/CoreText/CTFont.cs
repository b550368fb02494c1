// Stand-in for CoreText.CTFont: a font name and size; no glyphs are loaded.
using System;
using ObjCRuntime;

namespace CoreText
{
	public class CTFont : INativeObject, IDisposable
	{
		public CTFont(string name, nfloat size)
		{
			PostScriptName = name;
			Size = size;
			Handle = Runtime.NewHandle();
		}

		public IntPtr Handle { get; private set; }

		public string PostScriptName { get; }

		public nfloat Size { get; }

		public void Dispose() => Handle = IntPtr.Zero;
	}
}
