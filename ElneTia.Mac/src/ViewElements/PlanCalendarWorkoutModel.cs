/*
 * Exposes a plan calendar workout as a reactive view model: the constructor subscribes to the
 * wrapped PlanWorkoutProjection and mirrors its name, image, duration, TSS, intensity factor and
 * prescribed-value flag into read-only properties. Each ToProperty helper is handed to this
 * object, which acts as an ILifetimeManager, so disposing the model ends those subscriptions.
 */
using System;
using ReactiveUI;
using ElneTia.Client.Queries;
using ElneTia.Interfaces;
using ElneTia.Client.Extensions;
using ElneTia.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class PlanCalendarWorkoutModel : ReactiveObject, IDisposable, ILifetimeManager
	{
		/// <summary>
		/// Holds the registered subscriptions; disposing it is what stops the mirrored properties
		/// from updating.
		/// </summary>
		readonly LifetimeManager _lifetimeManager = new LifetimeManager();
		readonly ObservableAsPropertyHelper<IFileId> _image;
		readonly ObservableAsPropertyHelper<IFileId> _recordImage;
		readonly ObservableAsPropertyHelper<string> _name;
		readonly ObservableAsPropertyHelper<TimeSpan> _duration;
		readonly ObservableAsPropertyHelper<Int32> _tss;
		readonly ObservableAsPropertyHelper<Double> _intensityFactor;
		readonly ObservableAsPropertyHelper<Boolean> _showPrescribedValues;

		public PlanCalendarWorkoutModel(PlanWorkoutProjection model)
		{
			// Checked before any subscription is made, since every property below observes this
			// projection.
			PlanModel = model ?? throw new ArgumentNullException(nameof(model));

			PlanModel.WhenAnyValue(m => m.Name).ToProperty(this, m => m.Name, out _name).RegisterWith(this);
			// A null Workout maps to a null Image rather than throwing.
			PlanModel.WhenAnyValue(m => m.Workout, workout => workout?.GetImageFileId()).ToProperty(this, m => m.Image, out _image).RegisterWith(this);
			PlanModel.WhenAnyValue(m => m.Duration).ToProperty(this, m => m.Duration, out _duration).RegisterWith(this);
			// Math.Round defaults to banker's rounding, so a TSS of 72.5 becomes 72 while 73.5
			// becomes 74.
			PlanModel.WhenAnyValue(m => m.Tss, tss => (Int32)Math.Round(tss)).ToProperty(this, m => m.Tss, out _tss).RegisterWith(this);
			PlanModel.WhenAnyValue(m => m.IntensityFactor).ToProperty(this, m => m.IntensityFactor, out _intensityFactor).RegisterWith(this);
			PlanModel.WhenAnyValue(m => m.HasPrescribedValues).ToProperty(this, m => m.ShowPrescribedValues, out _showPrescribedValues).RegisterWith(this);
		}

		~PlanCalendarWorkoutModel()
		{
			// Passes false so the finalizer never touches the lifetime manager, a managed object
			// that may already be finalized.
			Dispose(false);
		}

		public PlanWorkoutProjection PlanModel { get; }
		public Int32 WorkoutId => PlanModel.Workout.Id;
		public IFileId Image => _image.Value;
		public IFileId RecordImage => _recordImage?.Value;
		public String Name => _name.Value;
		public TimeSpan Duration => _duration.Value;
		public Int32 Tss => _tss.Value;
		public Double IntensityFactor => _intensityFactor.Value;
		public Boolean ShowPrescribedValues => _showPrescribedValues.Value;
		public Action<Int32> OnWorkoutActivated { get; set; }
		public Action<String> OnWorkoutRecordActivated { get; set; }

		public void Dispose()
		{
			Dispose(true);
			// Once disposed explicitly, the finalizer has nothing left to do, so it is skipped.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(Boolean disposing)
		{
			if (disposing)
			{
				_lifetimeManager.Dispose();
			}
		}

		public void Deregister(IDisposable item, Boolean dispose = false)
		{
			// Forwards the dispose flag, leaving it to the caller whether a removed item is also
			// disposed.
			_lifetimeManager.Deregister(item, dispose);
		}

		public void Register(params IDisposable[] items)
		{
			_lifetimeManager.Register(items);
		}
	}
}
