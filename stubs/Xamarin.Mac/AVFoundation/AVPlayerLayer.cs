// Stand-in for AVFoundation.AVPlayerLayer: the layer a player's video shows in.
using CoreAnimation;
using CoreGraphics;

namespace AVFoundation
{
	public class AVPlayerLayer : CALayer
	{
		public static AVPlayerLayer FromPlayer(AVPlayer player) => new AVPlayerLayer { Player = player };

		internal AVPlayer Player { get; private set; }

		public AVLayerVideoGravity VideoGravity { get; set; } = AVLayerVideoGravity.ResizeAspect;

		/// <summary>With no video size known, the video fills the layer.</summary>
		public CGRect VideoRect => new CGRect(0, 0, Frame.Width, Frame.Height);
	}
}
