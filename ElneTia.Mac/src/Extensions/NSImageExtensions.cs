/*
 * Loads the workout image for a file id and passes it to a callback, retrying in the background if
 * the first load fails.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using AppKit;
using ReactiveUI;
using ElneTia.Interfaces;
using ElneTia.Mac.BindingTypeConverters;

namespace ElneTia.Mac.Extensions
{
	public static class NSImageExtensions
	{
		public static void LoadWorkoutImage(this IFileId fileId, Action<NSImage> onSuccess, int cancelTimeoutSeconds = 20)
		{
			Action loadImageAsync = () =>
			{
				var cts = new CancellationTokenSource(TimeSpan.FromSeconds(cancelTimeoutSeconds));

				// Polls every 3 seconds on the main-thread scheduler until a load succeeds and
				// cancels the token, or until cancelTimeoutSeconds pass; the default of 20 allows
				// about six tries.
				Observable
					.Interval(TimeSpan.FromSeconds(3))
					.ObserveOn(RxApp.MainThreadScheduler)
					.Subscribe(_ =>
					{
						try
						{
							var image = FileIdBindingTypeConverter
								.Instance
								.LoadImage(fileId);

							onSuccess(image);
							cts.Cancel();
						}
						catch (TimeoutException)
						{
						}
						catch (IOException)
						{
						}
					}, cts.Token);
			};

			// Only TimeoutException and IOException switch to retrying.
			try
			{
				var image = FileIdBindingTypeConverter
					.Instance
					.LoadImage(fileId);

				onSuccess(image);
			}
			catch (TimeoutException)
			{
				loadImageAsync();
			}
			catch (IOException)
			{
				loadImageAsync();
			}
		}
	}
}
