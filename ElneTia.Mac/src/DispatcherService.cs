/*
 * Sends actions to the main thread via AppDelegate's inherited NSObject helpers:
 * BeginInvokeOnMainThread returns without waiting, while Invoke throws on null and waits for the
 * action to run.
 */
using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Mac
{
    public class DispatcherService : IDispatcherService
    {
        public void BeginInvokeOnMainThread(Action action)
        {
            AppDelegate.BeginInvokeOnMainThread(action);
        }

        public void Invoke(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            AppDelegate.InvokeOnMainThread(action);
        }
    }
}
