/*
 * Base for platform trackers, which supply the device's manufacturer, model and screen size as
 * strings. It holds the action tracker and message bus for subclasses and rejects null for either.
 */
using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Reports the computer the app runs on; the platform fills in the details.
    /// </summary>
    public abstract class ClientDeviceInfoTracker : IClientDeviceInfoTracker
    {
        protected ClientDeviceInfoTracker(IActionTracker actionTracker, IMessageBus bus)
        {
            ActionTracker = actionTracker ?? throw new ArgumentNullException(nameof(actionTracker));
            Bus = bus ?? throw new ArgumentNullException(nameof(bus));
        }

        protected IActionTracker ActionTracker { get; }

        protected IMessageBus Bus { get; }

        protected abstract string GetClientDeviceManufacturer();

        protected abstract string GetClientDeviceModel();

        protected abstract string GetClientDeviceScreenDimensions();

        /// <summary>
        /// Formats a size as width x height; for example, 1440 and 900 give 1440x900.
        /// </summary>
        protected static string FormatDimensions(int width, int height)
        {
            return $"{width}x{height}";
        }
    }
}
