/*
 * Prepare and Visualize have empty bodies, so calling either has no effect.
 */
using System;
using System.Collections.Generic;
using AppKit;

namespace ElneTia.Mac.DebuggingTools
{
    public static class ConstraintsVisualizer
    {
        /// <summary>
        /// Weak references let the set hold views without keeping them alive.
        /// </summary>
        static readonly HashSet<WeakReference<NSView>> _viewReferences = new HashSet<WeakReference<NSView>>();

        public static void Prepare(NSView view)
        {
        }

        public static void Visualize()
        {
        }
    }
}
