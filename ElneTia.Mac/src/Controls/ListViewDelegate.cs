/*
 * Turns the table's selection-change notification into a parameterless SelectionChanged event that
 * ListView uses to update SelectedIndex.
 */
using System;
using AppKit;
using Foundation;

namespace ElneTia.Mac.Controls
{
	public class ListViewDelegate : NSTableViewDelegate
	{
		public ListViewDelegate(){ }

		public ListViewDelegate(IntPtr handle):base(handle){ }

		public event Action SelectionChanged;

		public override void SelectionDidChange(NSNotification notification)
		{
			SelectionChanged?.Invoke();
		}
	}
}
