using System;
using System.Reactive.Linq;
using System.Runtime.InteropServices;

using CoreFoundation;

using ReactiveUI;

using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Services
{
    /// <summary>
    /// An <see cref="IRideServiceListener"/> that manages 'Sleep' depending on what's happening with the <see cref="IRideService"/>.
    /// </summary>
    /// <seealso cref="ReactiveUI.ReactiveObject" />
    /// <seealso cref="IRideServiceListener" />
    public class SleepRideListener : ReactiveObject, IRideServiceListener
    {
        #region Fields
        /// <summary>
        /// Holds the IOKit assertion id while sleep is being prevented, and null when no assertion
        /// is held.
        /// </summary>
        private int? _assertionID;
        private IWorkoutPlayer _current;

        private const int kIOReturnSuccess = 0;
        #endregion
        #region Methods
        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
        public static extern int IOPMAssertionCreateWithName(IntPtr assertionType, int assertionLevel, IntPtr assertionName, out int assertionID);

        [DllImport("/System/Library/Frameworks/IOKit.framework/IOKit")]
        public static extern int IOPMAssertionRelease(int assertionID);
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor.
        /// </summary>
        public SleepRideListener()
        {
            // Follows IsRunningUpdated of whichever player is Current, switching when Current
            // changes. Results are handled on the main thread so creating and releasing the
            // assertion never overlap.
            this.WhenAnyObservable(l => l.Current.IsRunningUpdated)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(isRunning =>
                {
                    if (isRunning)
                    {
                        PreventSleep();
                    }
                    else
                    {
                        AllowSleep();
                    }
                });
        }
        #endregion

        #region Properties
        public IWorkoutPlayer Current
        {
            get { return _current; }
            private set { this.RaiseAndSetIfChanged(ref _current, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes the specified ride service.
        /// </summary>
        /// <param name="rideService">The ride service.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="rideService"/> is <c>null</c>.</exception>
        public void Initialize(IRideService rideService)
        {
            if (rideService == null) throw new ArgumentNullException(nameof(rideService));

            // Each player the ride service publishes becomes Current, which re-targets the
            // subscription made in the constructor.
            rideService.CurrentPlayer.Subscribe(p =>
            {
                Current = p;
            });
        }

        /// <summary>
        /// Prevents the application the computer from sleeping or starting screensaver due to inactivity while the specified player is running.
        /// </summary>
        private void PreventSleep()
        {
            // Repeated "running" signals do not stack assertions. Only one is held at a time.
            if (_assertionID.HasValue) return;

            var assertionId = 0;
            var assertionType = new CFString("PreventUserIdleDisplaySleep");
            var assertionName = new CFString("Ride in Progress");

            var result = IOPMAssertionCreateWithName(assertionType.Handle, 255, assertionName.Handle, out assertionId);
            // The id is stored only on success, so after a failure the next running signal tries
            // again.
            if (result == kIOReturnSuccess)
            {
                _assertionID = assertionId;
            }
        }

        /// <summary>
        /// Allows the application to the computer to sleep or start screensaver due to inactivity.
        /// </summary>
        public void AllowSleep()
        {
            // Safe to call repeatedly. After the first release the id is cleared and later calls
            // return early.
            if (!_assertionID.HasValue) return;

            var releaseResult = IOPMAssertionRelease(_assertionID.Value);
            _assertionID = null;
        }
        #endregion
    }
}
