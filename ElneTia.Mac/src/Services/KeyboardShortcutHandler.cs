/*
 * An empty IKeyboardShortcutHandler implementation adding no members of its own.
 */
using ElneTia.Client.Interfaces;

namespace ElneTia.Mac.Services
{
    public class KeyboardShortcutHandler : IKeyboardShortcutHandler
    {
    }
}
