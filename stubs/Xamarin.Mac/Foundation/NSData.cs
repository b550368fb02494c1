// Stand-in for Foundation.NSData: an immutable block of bytes.
namespace Foundation
{
	public class NSData : NSObject
	{
		readonly byte[] bytes;

		NSData(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public static NSData FromArray(byte[] buffer) => new NSData((byte[])buffer.Clone());

		public byte[] ToArray() => (byte[])bytes.Clone();
	}
}
