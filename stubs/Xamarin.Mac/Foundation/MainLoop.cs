// Part of the stand-in host: the main thread's queue of pending work and timers. The application's run loop
// calls RunPending; NSObject.InvokeOnMainThread, DispatchQueue.MainQueue and NSTimer feed it.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace Foundation
{
	internal static class MainLoop
	{
		static readonly object gate = new object();
		static readonly Queue<Action> actions = new Queue<Action>();
		static readonly List<NSTimer> timers = new List<NSTimer>();
		static readonly AutoResetEvent wake = new AutoResetEvent(false);

		/// <summary>The program's main thread: the one that first used the loop, or last called NSApplication.Init.</summary>
		public static int MainThreadId { get; private set; } = Environment.CurrentManagedThreadId;

		public static void MakeCurrentThreadMain() => MainThreadId = Environment.CurrentManagedThreadId;

		public static bool IsMainThread => Environment.CurrentManagedThreadId == MainThreadId;

		public static void Post(Action action)
		{
			lock (gate)
				actions.Enqueue(action);
			wake.Set();
		}

		/// <summary>Runs the action on the main thread: inline there, otherwise queued and waited for.</summary>
		public static void Send(Action action)
		{
			if (IsMainThread)
			{
				action();
				return;
			}
			ExceptionDispatchInfo error = null;
			using (var done = new ManualResetEventSlim(false))
			{
				Post(() =>
				{
					try
					{
						action();
					}
					catch (Exception e)
					{
						error = ExceptionDispatchInfo.Capture(e);
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
			}
			error?.Throw();
		}

		public static void AddTimer(NSTimer timer)
		{
			lock (gate)
				timers.Add(timer);
			wake.Set();
		}

		public static void RemoveTimer(NSTimer timer)
		{
			lock (gate)
				timers.Remove(timer);
		}

		/// <summary>
		/// Runs the actions queued so far, then fires the timers that are due. Returns how long until the next
		/// timer is due (or null when none is scheduled).
		/// </summary>
		public static TimeSpan? RunPending()
		{
			List<Action> batch;
			lock (gate)
			{
				batch = new List<Action>(actions);
				actions.Clear();
			}
			foreach (var action in batch)
				action();

			List<NSTimer> due;
			var now = DateTime.UtcNow;
			lock (gate)
				due = timers.FindAll(t => t.FireTime <= now);
			foreach (var timer in due)
				timer.Fire();

			lock (gate)
			{
				if (actions.Count > 0)
					return TimeSpan.Zero;
				TimeSpan? next = null;
				now = DateTime.UtcNow;
				foreach (var timer in timers)
				{
					var wait = timer.FireTime - now;
					if (wait < TimeSpan.Zero)
						wait = TimeSpan.Zero;
					if (next == null || wait < next)
						next = wait;
				}
				return next;
			}
		}

		/// <summary>Blocks until work is posted or the timeout passes.</summary>
		public static void Wait(TimeSpan timeout) => wake.WaitOne(timeout);
	}
}
