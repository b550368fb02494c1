// Stand-in for AVFoundation.AVPlayer: keeps its item, volume, rate and position; nothing is played.
using CoreMedia;
using Foundation;

namespace AVFoundation
{
	public class AVPlayer : NSObject
	{
		public AVPlayer(AVPlayerItem item)
		{
			CurrentItem = item;
		}

		internal AVPlayerItem CurrentItem { get; }

		public float Volume { get; set; } = 1;

		internal float Rate { get; private set; }

		public void Play() => Rate = 1;

		public void Pause() => Rate = 0;

		public void Seek(CMTime time) => CurrentItem.CurrentTime = time;
	}
}
