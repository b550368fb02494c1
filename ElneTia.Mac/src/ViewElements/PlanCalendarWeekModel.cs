/*
 * Wraps one plan week for the calendar. It exposes the week's duration, description and tips, and
 * groups the week's workouts by day of the week. The grouping is built lazily on first access.
 * Each workout is wrapped, handed this week's two activation callbacks and registered with the
 * lifetime manager, so disposing the week disposes every wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ElneTia.Client.Desktop.Models;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Mac.ViewElements
{
	public class PlanCalendarWeekModel : IDisposable, ILifetimeManager
	{
		readonly LifetimeManager _lifetimeManager = new LifetimeManager();
		IDictionary<int, PlanCalendarWorkoutModel[]> _workouts;

		public PlanCalendarWeekModel(PlanWeekModel model)
		{
			PlanModel = model ?? throw new ArgumentNullException(nameof(model));
		}

		/// <summary>
		/// The finalizer passes false, so the lifetime manager is disposed only through an explicit
		/// Dispose call.
		/// </summary>
		~PlanCalendarWeekModel() { Dispose(false); }
		public PlanWeekModel PlanModel { get; }

		public Action<int> OnWorkoutActivated { get; set; }
		public Action<string> OnWorkoutRecordActivated { get; set; }

		public TimeSpan Duration => PlanModel.Duration;
		public string Description => PlanModel.Description;
		public string Tips => PlanModel.Tips;

		/// <summary>
		/// Built once and cached. The callbacks are copied into the workouts at that moment, so
		/// they must be assigned before the first access to reach the workouts.
		/// </summary>
		public IDictionary<int, PlanCalendarWorkoutModel[]> Workouts => _workouts ?? (_workouts = CreateWorkouts());

		IDictionary<int, PlanCalendarWorkoutModel[]> CreateWorkouts()
		{
			// Keys are only the days that have workouts. A day with no workout has no entry.
			var workouts = PlanModel.Workouts
				.GroupBy(x => x.DayOfWeek)
				.ToDictionary(
					g => g.Key,
					g => g.Select(x => new PlanCalendarWorkoutModel(x)).ToArray()
				);

			foreach (var workout in workouts.SelectMany(p => p.Value))
			{
				workout.OnWorkoutActivated = OnWorkoutActivated;
				workout.OnWorkoutRecordActivated = OnWorkoutRecordActivated;

				workout.RegisterWith(this);
			}

			return workouts;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				_lifetimeManager.Dispose();
			}
		}

		/// <summary>
		/// These forward to the owned lifetime manager, which lets workouts register themselves
		/// with the week.
		/// </summary>
		public void Deregister(IDisposable item, bool dispose = false) => _lifetimeManager.Deregister(item, dispose);
		public void Register(params IDisposable[] items) => _lifetimeManager.Register(items);
	}
	
}
