/*
 * Keeps a set of state-aware buttons in radio-style selection, where the button at SelectedIndex
 * is marked Selected and the rest Normal. Buttons that are NSButtons are hooked so that a press
 * finds the sender's position, moves the selection there and raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
	public class ButtonGroup<T> where T : class, IControlStateAware
	{
		readonly List<T> _buttons = new List<T>();

		public ButtonGroup(params T[] buttons)
		{
			if (buttons != null)
			{
				_buttons.AddRange(buttons);
			}
			Initialize();
		}

		public T this[int index]
		{
			get { return _buttons[index]; }
		}
		public int Count { get { return _buttons.Count; } }

		int _selectedIndex;

		void Initialize()
		{
			for (var i = 0; i < _buttons.Count; i++)
			{
				InitializeButton(i);
			}
		}

		void InitializeButton(int item)
		{
			var button = _buttons[item];
			// _selectedIndex starts at 0, so the first button added is shown Selected.
			button.ControlState = _selectedIndex == item ? ControlState.Selected : ControlState.Normal;
			// Only NSButton-derived members get the press handler. Any others change only through
			// SelectedIndex.
			var nsB = button as AppKit.NSButton;
			if (nsB != null)
			{
				nsB.Activated += HandleButtonPressed;
			}
		}

		public void Add(T button)
		{
			_buttons.Add(button);
			InitializeButton(_buttons.Count - 1);
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				// Setting the index directly restyles the buttons but raises no SelectionChanged.
				// Only a press raises it.
				if (_selectedIndex != value)
				{
					_selectedIndex = value;
					for (var i = 0; i < _buttons.Count; i++)
					{
						var button = _buttons[i];
						button.ControlState = _selectedIndex == i ? ControlState.Selected : ControlState.Normal;
					}
				}
			}
		}

		void HandleButtonPressed(object sender, EventArgs e)
		{
			// index stays -1 if the sender is not in the list.
			var index = -1;
			for (var i = 0; i < _buttons.Count && index < 0; i++)
			{
				if (sender == _buttons[i])
				{
					index = i;
				}
			}
			// Pressing the button that is already selected does nothing and raises no event.
			if (index == _selectedIndex)
			{
				return;
			}
			SelectedIndex = index;
			if (SelectionChanged != null)
			{
				SelectionChanged(index);
			}
		}

		public event Action<int> SelectionChanged;
	}
}
