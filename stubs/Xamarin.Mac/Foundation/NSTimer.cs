// Stand-in for Foundation.NSTimer: a one-shot timer that fires on the stand-in's main loop.
using System;

namespace Foundation
{
	/// <summary>
	/// Fired once by MainLoop.RunPending when due; Fire invalidates it before running the block.
	/// </summary>
	public class NSTimer : NSObject
	{
		readonly Action<NSTimer> block;
		bool valid = true;

		NSTimer(TimeSpan when, Action<NSTimer> block)
		{
			this.block = block;
			FireTime = DateTime.UtcNow + when;
		}

		internal DateTime FireTime { get; }

		public static NSTimer CreateScheduledTimer(TimeSpan when, Action<NSTimer> block)
		{
			var timer = new NSTimer(when, block);
			MainLoop.AddTimer(timer);
			return timer;
		}

		public void Fire()
		{
			if (!valid)
				return;
			Invalidate();
			block(this);
		}

		public void Invalidate()
		{
			valid = false;
			MainLoop.RemoveTimer(this);
		}
	}
}
