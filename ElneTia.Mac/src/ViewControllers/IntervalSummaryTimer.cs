/*
 * Calls a toggle action with false ten seconds after Start, delivered on the ReactiveUI main
 * thread scheduler. Calling Start again restarts the wait, and Dispose cancels a pending one.
 */
using ReactiveUI;
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace ElneTia.Mac.ViewControllers
{
	public class IntervalSummaryTimer : IDisposable
	{
		private readonly Action<bool> _toggle;
		private IDisposable _timer = null;

		public IntervalSummaryTimer( Action<bool> toggle )
		{
			if ( toggle == null )
			{
				throw new ArgumentNullException( nameof( toggle ) );
			}

			_toggle = toggle;
		}

		public void Start()
		{
			// Drops any pending countdown, so repeated Start calls leave one wait, timed from the
			// latest call.
			HaltTimer();

			_timer = Task.Delay( TimeSpan.FromSeconds( 10 ) )
				.ToObservable()
				.ObserveOn( RxApp.MainThreadScheduler )
				.Subscribe( _ =>
				{
					_toggle( false );
				} );
		}

		public void Dispose()
		{
			HaltTimer();
		}

		private void HaltTimer()
		{
			if ( _timer == null )
			{
				return;
			}

			_timer.Dispose();
			// Cleared so later HaltTimer or Dispose calls return early instead of disposing twice.
			_timer = null;
		}
	}
}
