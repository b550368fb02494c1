// Stand-in for CoreImage.CIVector: a vector of up to four numbers.
using System;
using Foundation;

namespace CoreImage
{
	public class CIVector : NSObject
	{
		public CIVector(nfloat x, nfloat y, nfloat z, nfloat w)
		{
			Values = new[] { x, y, z, w };
		}

		internal nfloat[] Values { get; }
	}
}
