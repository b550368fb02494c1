/*
 * Pairs a tab button with a factory whose item is created on first access to Item and cached after
 * that.
 */
using System;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Regions
{
	public class TabRegistration
	{
		private readonly Func<object> _func;
		private object _item;

		public TabRegistration(Button button, Func<object> func)
		{
			if (button == null)
			{
				throw new ArgumentNullException(nameof(button));
			}

			if (func == null)
			{
				throw new ArgumentNullException(nameof(func));
			}

			Button = button;
			_func = func;
		}

		public Button Button { get; }

		/// <summary>
		/// If the factory returns null, it is called again on the next access.
		/// </summary>
		public object Item => _item ?? (_item = _func());
	}
}
