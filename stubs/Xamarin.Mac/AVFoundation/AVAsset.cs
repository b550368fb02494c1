// Stand-in for AVFoundation.AVAsset: a media file; the stand-in reads nothing from it.
using Foundation;

namespace AVFoundation
{
	public class AVAsset : NSObject
	{
		AVAsset(NSUrl url)
		{
			Url = url;
		}

		internal NSUrl Url { get; }

		public static AVAsset FromUrl(NSUrl url) => new AVAsset(url);
	}
}
