/*
 * Adds NSView extension methods that start fluent Auto Layout constraints. Each attribute helper
 * pairs the view with one NSLayoutAttribute in an NSViewAndLayoutAttribute, whose relation methods
 * return FluentLayout objects. The remaining helpers flatten FluentLayout collections into
 * NSLayoutConstraint arrays and add them to or remove them from a view. One more helper turns off
 * autoresizing-mask translation for a view's subviews so that explicit constraints govern them.
 */
using AppKit;
using Cirrious.FluentLayouts.Touch;
using System.Collections.Generic;
using System.Linq;

namespace ElneTia.Mac
{
    public static class FluentLayoutExtensions
    {
        /// <summary>
        /// Only direct subviews change, not deeper ones. Call it after adding subviews, because
        /// views added later keep generating autoresizing constraints that can clash with explicit
        /// ones.
        /// </summary>
        public static void SubviewsDoNotTranslateAutoresizingMaskIntoConstraints(this NSView view)
        {
            foreach (var subview in view.Subviews)
            {
                subview.TranslatesAutoresizingMaskIntoConstraints = false;
            }
        }

        public static NSViewAndLayoutAttribute Left(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Left); }
        public static NSViewAndLayoutAttribute Right(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Right); }
        public static NSViewAndLayoutAttribute Top(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Top); }
        public static NSViewAndLayoutAttribute Bottom(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Bottom); }
        public static NSViewAndLayoutAttribute Baseline(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Baseline); }
        public static NSViewAndLayoutAttribute Trailing(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Trailing); }
        public static NSViewAndLayoutAttribute Leading(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Leading); }
        public static NSViewAndLayoutAttribute CenterX(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.CenterX); }
        public static NSViewAndLayoutAttribute CenterY(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.CenterY); }

        public static NSViewAndLayoutAttribute Height(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Height); }
        public static NSViewAndLayoutAttribute Width(this NSView view) { return view.WithLayoutAttribute(NSLayoutAttribute.Width); }

        public static NSViewAndLayoutAttribute WithLayoutAttribute(this NSView view, NSLayoutAttribute attribute)
        {
            return new NSViewAndLayoutAttribute(view, attribute);
        }

        public static NSLayoutConstraint[] ToLayoutConstraints(this IEnumerable<FluentLayout> layouts)
        {
            // Null entries are skipped, so conditional layouts can be passed in. SelectMany
            // flattens each layout's constraints into one array, so layouts yielding 1 and 2
            // constraints give an array of 3.
            return layouts.Where(l => l != null).SelectMany(l => l.ToLayoutConstraints()).ToArray();
        }

        public static void AddConstraints(this NSView view, params FluentLayout[] layouts)
        {
            view.AddConstraints(layouts.ToLayoutConstraints());
        }

        public static void AddConstraints(this NSView view, IEnumerable<FluentLayout> layouts)
        {
            // Materializes the sequence and defers to the params overload, which filters out nulls
            // and does the conversion.
            view.AddConstraints(layouts.ToArray());
        }

        public static void RemoveConstraints(this NSView view, params FluentLayout[] layouts)
        {
            view.RemoveConstraints(layouts.ToLayoutConstraints());
        }

        public static void RemoveConstraints(this NSView view, IEnumerable<FluentLayout> layouts)
        {
            view.RemoveConstraints(layouts.ToArray());
        }
    }
}
