/*
 * Supplies macOS values for the base device tracker's manufacturer, model and screen-size hooks.
 * The model comes from the hw.model key through SysCtlByName, which calls the native sysctlbyname
 * twice: first to learn the value's size, then to copy the value. Screen size comes from the main
 * display through CoreGraphics.
 */
using System;
using System.Runtime.InteropServices;
using CoreGraphics;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;

namespace ElneTia.Mac.Services
{
    public class MacDeviceInfoTracker : ClientDeviceInfoTracker
    {
        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "sysctlbyname")]
        static extern int sysctlbyname([MarshalAs(UnmanagedType.LPStr)] string property, IntPtr output, IntPtr oldLen, IntPtr newp, uint newlen);

        public MacDeviceInfoTracker(IActionTracker actionTracker, IMessageBus bus) : base(actionTracker, bus)
        {

        }
        protected override string GetClientDeviceManufacturer()
        {
            return "Apple";
        }

        protected override string GetClientDeviceModel()
        {
            return SysCtlByName("hw.model"); //hw.product to return Marketing Name. hw.model returns machine Name
        }

        protected override string GetClientDeviceScreenDimensions()
        {
            nint width = CGDisplay.GetWidth(CGDisplay.MainDisplayID);
            nint height = CGDisplay.GetHeight(CGDisplay.MainDisplayID);
            // Both sizes are nint, and a value above Int32.MaxValue would not fit the int casts
            // below, so the method logs both sizes and returns null instead.
            if (height > Int32.MaxValue || width > Int32.MaxValue)
            {
                TrackingLastFileLogger.Log($"Height or width reported exceeded max int.  Width: {width}, Height:{height}", GetType().Name, true);
                return null;
            }
            return FormatDimensions((int) width, (int)height);
        }

        public static String SysCtlByName(String property)
        {
            IntPtr lengHolderPtr = Marshal.AllocHGlobal(IntPtr.Size);
            // With a zero output pointer, this call only writes the needed byte count into the
            // length holder, and that count sizes the buffer allocated next.
            sysctlbyname(property, IntPtr.Zero, lengHolderPtr, IntPtr.Zero, 0);
            IntPtr holderPointer = Marshal.AllocHGlobal(Marshal.ReadInt32(lengHolderPtr));
            sysctlbyname(property, holderPointer, lengHolderPtr, IntPtr.Zero, 0);
            // The string is copied into managed memory before both unmanaged buffers are freed, so
            // the returned value stays valid.
            string answer = Marshal.PtrToStringAnsi(holderPointer);
            Marshal.FreeHGlobal(lengHolderPtr);
            Marshal.FreeHGlobal(holderPointer);
            return answer;
        }
    }
}
