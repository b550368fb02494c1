/*
 * Builds a container view holding subviews stacked top to bottom with Auto Layout. Each AddSubview
 * pins the view either to the container's top or below the previous view. It also keeps the view
 * within the left and right edges and optionally centres it. Build pins the last view to the
 * bottom, hands over the container and clears both fields, so one builder yields one container.
 * Build needs at least one earlier AddSubview.
 */
using AppKit;
using Cirrious.FluentLayouts.Touch;

namespace ElneTia.Mac.Controls
{
    public class VerticalStackBuilder
    {
        NSView container = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
        NSView previous;

        /// <summary>
        /// margin is the gap above the view: from the container top for the first view,
        /// otherwise from the previous view. Null counts as 0, and a null alignCenter counts as
        /// false.
        /// </summary>
        public void AddSubview(NSView view, bool? alignCenter = false, float? margin = 0f)
        {
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            if (previous == null)
            {
                container.AddSubview(view);
                container.AddConstraints(
                    view.AtTopOf(container, margin ?? 0),
                    view.Left().GreaterThanOrEqualTo().LeftOf(container),
                    view.Right().LessThanOrEqualTo().RightOf(container)
                );
            }
            else
            {
                container.AddSubview(view);
                container.AddConstraints(
                    view.Below(previous, margin ?? 0),
                    view.Left().GreaterThanOrEqualTo().LeftOf(container),
                    view.Right().LessThanOrEqualTo().RightOf(container)
                );
            }

            if (alignCenter ?? false)
            {
                container.AddConstraints(view.WithSameCenterX(container));
            }

            // Remembered for the next view's Below constraint and for Build.
            previous = view;
        }

        public NSView Build()
        {
            container.AddConstraints(
                previous.WithSameBottom(container)
            );
            previous = null;

            var res = container;
            container = null;
            return res;
        }
    }
}
