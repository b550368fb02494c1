// Stand-in for AVFoundation.AVPlayerItem: an asset's playback state. The stand-in cannot decode media, so the
// duration stays unknown (zero) and never changes.
using CoreMedia;
using Foundation;

namespace AVFoundation
{
	public class AVPlayerItem : NSObject
	{
		public AVPlayerItem(AVAsset asset)
		{
			Asset = asset;
		}

		internal AVAsset Asset { get; }

		public CMTime Duration => new CMTime(0, 1);

		/// <summary>Where playback is, moved by the player.</summary>
		internal CMTime CurrentTime { get; set; } = new CMTime(0, 1);
	}
}
