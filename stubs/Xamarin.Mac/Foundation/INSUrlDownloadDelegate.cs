// Stand-in for Foundation.INSUrlDownloadDelegate: the URL-download delegate protocol (no member is called).
using System;
using ObjCRuntime;

namespace Foundation
{
	public interface INSUrlDownloadDelegate : INativeObject, IDisposable
	{
	}
}
