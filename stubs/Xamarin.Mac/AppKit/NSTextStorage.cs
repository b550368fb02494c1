// Stand-in for AppKit's NSTextStorage: the attributed text its layout managers lay out.
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
	public class NSTextStorage : NSMutableAttributedString
	{
		public void AddLayoutManager(NSLayoutManager obj) => obj.TextStorage = this;

		// Layout is worked out when asked for, so edits need no batching.
		public void BeginEditing()
		{
		}

		public void EndEditing()
		{
		}

		/// <summary>Replaces the whole text and its attributes with a copy of the given string's.</summary>
		public void SetString(NSAttributedString attrString)
		{
			text = attrString.text;
			attrs = new List<Dictionary<NSObject, NSObject>>(attrString.attrs);
		}
	}
}
