// Stand-in for AppKit's NSImage: keeps where it came from and its size (read from a PNG or JPEG
// header when the bytes are at hand); drawing paints nothing.
using System;
using System.IO;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public class NSImage : NSObject
	{
		public NSImage(string fileName)
		{
			Name = fileName;
			if (File.Exists(fileName))
				Size = ReadPixelSize(File.ReadAllBytes(fileName));
		}

		public NSImage(NSUrl url) : this(url?.Path)
		{
		}

		public NSImage(NSData data)
		{
			Size = ReadPixelSize(data?.ToArray());
		}

		public static NSImage FromStream(Stream stream)
		{
			var buffer = new MemoryStream();
			stream.CopyTo(buffer);
			return new NSImage(NSData.FromArray(buffer.ToArray()));
		}

		/// <summary>The file the image was made from, if any.</summary>
		public string Name { get; }

		public CGSize Size { get; set; }

		public NSImageResizingMode ResizingMode { get; set; }

		// Drawing paints nothing in the stand-in.
		public void Draw(CGRect dstSpacePortionRect, CGRect srcSpacePortionRect, NSCompositingOperation operation, nfloat requestedAlpha)
		{
		}

		public void Draw(CGRect dstSpacePortionRect, CGRect srcSpacePortionRect, NSCompositingOperation operation, nfloat requestedAlpha, bool respectContextIsFlipped, NSDictionary hints)
		{
		}

		static CGSize ReadPixelSize(byte[] bytes)
		{
			if (bytes == null || bytes.Length < 24)
				return CGSize.Empty;
			// PNG: the IHDR chunk follows the 8-byte signature; width and height are big-endian.
			if (bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
				return new CGSize(BigEndian(bytes, 16, 4), BigEndian(bytes, 20, 4));
			// JPEG: walk the segments to the first start-of-frame marker.
			if (bytes[0] == 0xFF && bytes[1] == 0xD8)
			{
				int i = 2;
				while (i + 9 < bytes.Length && bytes[i] == 0xFF)
				{
					int marker = bytes[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
						return new CGSize(BigEndian(bytes, i + 7, 2), BigEndian(bytes, i + 5, 2));
					i += 2 + BigEndian(bytes, i + 2, 2);
				}
			}
			return CGSize.Empty;
		}

		static int BigEndian(byte[] bytes, int offset, int count)
		{
			int value = 0;
			for (int i = 0; i < count; i++)
				value = (value << 8) | bytes[offset + i];
			return value;
		}
	}
}
