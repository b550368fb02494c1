using System;

using AppKit;

using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewControllers;

namespace ElneTia.Mac.Regions
{
    /// <summary>
    /// Provides a notification region
    /// </summary>
    /// <seealso cref="ElneTia.Mac.Regions.Region" />
    public class NotificationRegion : Region
    {
        /// <summary>
        /// Notification view.
        /// </summary>
        /// <seealso cref="ElneTia.Mac.Controls.Base.View" />
        private class NotificationView : View
        {
            #region Constructors

            /// <summary>
            /// Initializes a new instance of the <see cref="NotificationView"/> class.
            /// </summary>
            public NotificationView()
            {
                // Layer backing lets the semi-transparent background color below be drawn.
                this.WantsLayer = true;
            }

            #endregion

            #region Overrides of View

            /// <summary>
            /// Mouse down.
            /// </summary>
            /// <param name="theEvent">The event.</param>
            public override void MouseDown(NSEvent theEvent)
            {
                // Don't allow the Notification View to pass mouse events to views behind
            }


            /// <summary>
            /// Mouse dragged.
            /// </summary>
            /// <param name="theEvent">The event.</param>
            public override void MouseDragged(NSEvent theEvent)
            {
                // Don't allow the Notification View to pass mouse events to views behind
            }


            /// <summary>
            /// Mouse up.
            /// </summary>
            /// <param name="theEvent">The event.</param>
            public override void MouseUp(NSEvent theEvent)
            {
                // Don't allow the Notification View to pass mouse events to views behind
            }

            /// <summary>
            /// Handle scroll EVENT.
            /// </summary>
            /// <param name="theEvent">The event arguments.</param>
            public override void ScrollWheel(NSEvent theEvent)
            {
                // Don't allow the Notification View to pass scroll events to views behind
            }

            #endregion
        }

        #region Methods

        /// <summary>
        /// Loads the content container.
        /// </summary>
        protected override void LoadView()
        {
            // A half-transparent black overlay that stays hidden until Show runs.
            View = new NotificationView
                        {
                            BackgroundColor = UIColor.ColorWithAlpha(Colors.Black, .5f),
                            Hidden = true
                        };
        }

        /// <summary>
        /// Shows the specified child view controller.
        /// </summary>
        /// <param name="item">The child that will be shown.</param>
        public override void Show(object item)
        {
            // Order matters: WillAppear, attach the child, capture the mouse, unhide and raise the
            // overlay, then DidAppear.
            var controller = this.GetOrCreateControllerFor(item);
            controller.View.WantsLayer = true;
            controller.WillAppear();
            if (controller.View.Superview != View)
            {
                this.AddChildViewController(controller);
            }
            View.CapturesMouse = true;
            View.Hidden = false;
            View.BringToFront();
            controller.DidAppear();
        }

        /// <summary>
        /// Layouts the child view.
        /// </summary>
        /// <param name="view">The view.</param>
        protected override void LayoutChildView(View view)
        {
            // The child is only centered, so its size has to come from its own constraints.
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            View.AddConstraints(
                view.WithSameCenterX(View),
                view.WithSameCenterY(View));
        }

        /// <summary>
        /// Removes the specified view controller.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="onComplete">The on complete.</param>
        public override void Remove(object item, Action<IViewController> onComplete = null)
        {
            // Any removal hides the whole overlay and returns it to the back before the base
            // removal runs.
            View.CapturesMouse = false;
            View.Hidden = true;
            View.SendToBack();
            base.Remove(item, onComplete);
        }

        #endregion
    }
}
