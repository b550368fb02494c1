using System;
using ElneTia.Client.Common;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Regions
{

    /// <summary>
    /// Represents a registration for a given tab.
    /// </summary>
    public sealed class TabRegistration : BindableBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TabRegistration"/> class.
        /// </summary>
        /// <param name="button">The button.</param>
        /// <param name="getItem">The function that retrieves the item.</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="button"/> is <c>null</c>.
        /// or
        /// <paramref name="getItem"/> is <c>null</c>.
        /// </exception>
        public TabRegistration(Button button, Func<object> getItem)
        {
            // Both arguments are required: the button is shown as the tab, and getItem supplies
            // the content.
            if (button == null) throw new ArgumentNullException("button");
            if (getItem == null) throw new ArgumentNullException("getItem");

            Button = button;
            _getItem = getItem;
        }

        /// <summary>
        /// Gets the button.
        /// </summary>
        /// <value>The button.</value>
        public Button Button { get; }
        /// <summary>
        /// Gets the item.
        /// </summary>
        /// <value>The item.</value>
        public object Item
        {
            get
            {
                // The item is created on first access and cached. If getItem returns null, it is
                // called again on the next access.
                return _item ?? (_item = _getItem());
            }
        }
        private object _item;
        private readonly Func<object> _getItem;
    }
}
