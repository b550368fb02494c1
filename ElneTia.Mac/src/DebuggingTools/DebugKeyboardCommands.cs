/*
 * Declares keycode constants, a flag for a held key and a disposable handle. PrintHelp, KeyDown
 * and KeyUp have empty bodies, so none of them reacts to input.
 */
using System;

namespace ElneTia.Mac.DebuggingTools
{
    public class DebugKeyboardCommands
    {
        const ushort V = 9;
        const ushort Z = 6;
        const ushort P = 35;
        const ushort F = 3;
        const ushort G = 5;
        const ushort C = 8;

        bool _zDown;

        IDisposable _profilerWatch;

        public void PrintHelp()
        {
        }

        public void KeyDown(ushort keycode)
        {
        }

        public void KeyUp(ushort keycode)
        {
        }
    }
}
