// Stand-in for Foundation.NSUrl: a URL, built on System.Uri.
using System;

namespace Foundation
{
	public class NSUrl : NSObject
	{
		readonly Uri uri;

		public NSUrl(string urlString)
		{
			uri = new Uri(urlString, UriKind.RelativeOrAbsolute);
		}

		public static NSUrl FromFilename(string url) => new NSUrl(new Uri(System.IO.Path.GetFullPath(url)).AbsoluteUri);

		public static implicit operator NSUrl(Uri uri) => uri == null ? null : new NSUrl(uri.OriginalString);

		public string AbsoluteString => uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString;

		/// <summary>The path part (for a file URL, the file's path).</summary>
		public string Path => uri.IsAbsoluteUri ? (uri.IsFile ? uri.LocalPath : Uri.UnescapeDataString(uri.AbsolutePath)) : uri.OriginalString;

		public override string ToString() => AbsoluteString;
	}
}
