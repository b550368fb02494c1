/*
 * Holds one view and one layout attribute as the first item of a constraint and turns them into a
 * FluentLayout with an equal, at-least or at-most relation.
 */
using AppKit;
using Cirrious.FluentLayouts.Touch;
using System;

namespace ElneTia.Mac
{
    public class NSViewAndLayoutAttribute
    {
        #region Constructors

        public NSViewAndLayoutAttribute(NSView view, NSLayoutAttribute attribute)
        {
            Attribute = attribute;
            View = view;
        }

        #endregion

        #region Public Properties

        public NSView View { get; private set; }
        public NSLayoutAttribute Attribute { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The constant defaults to 0, and the second item is chained on the result, as in
        /// Top().EqualTo(0).BottomOf(ContentView).
        /// </summary>
        public FluentLayout EqualTo(float constant = 0)
        {
            return new FluentLayout(View, Attribute, NSLayoutRelation.Equal, constant);
        }

        public FluentLayout GreaterThanOrEqualTo(float constant = 0)
        {
            return new FluentLayout(View, Attribute, NSLayoutRelation.GreaterThanOrEqual, constant);
        }

        public FluentLayout LessThanOrEqualTo(float constant = 0)
        {
            return new FluentLayout(View, Attribute, NSLayoutRelation.LessThanOrEqual, constant);
        }

        #endregion
    }
}
