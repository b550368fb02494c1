// Stand-in for CoreText.CTParagraphStyle: an immutable paragraph style.
using System;
using ObjCRuntime;

namespace CoreText
{
	public class CTParagraphStyle : INativeObject, IDisposable
	{
		public CTParagraphStyle(CTParagraphStyleSettings settings)
		{
			Alignment = settings?.Alignment ?? CTTextAlignment.Natural;
			LineBreakMode = settings?.LineBreakMode ?? CTLineBreakMode.WordWrapping;
		}

		/// <summary>
		/// Always zero here, unlike the real style's native handle.
		/// </summary>
		public IntPtr Handle => IntPtr.Zero;

		public CTTextAlignment Alignment { get; }

		public CTLineBreakMode LineBreakMode { get; }

		public void Dispose()
		{
		}
	}
}
