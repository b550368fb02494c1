// Stand-in for CoreFoundation.DispatchQueue: the main queue runs its blocks on the stand-in's main loop.
using System;
using Foundation;

namespace CoreFoundation
{
	public class DispatchQueue
	{
		DispatchQueue()
		{
		}

		public static DispatchQueue MainQueue { get; } = new DispatchQueue();

		public void DispatchAsync(Action action) => MainLoop.Post(action);
	}
}
