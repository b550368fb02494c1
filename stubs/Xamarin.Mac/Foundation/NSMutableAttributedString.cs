// Stand-in for Foundation.NSMutableAttributedString: an attributed string that can change.
using System;
using System.Collections.Generic;
using CoreText;

namespace Foundation
{
	public partial class NSMutableAttributedString : NSAttributedString
	{
		public NSMutableAttributedString() : base(string.Empty)
		{
		}

		public NSMutableAttributedString(string str) : base(str)
		{
		}

		public NSMutableAttributedString(string str, NSDictionary attributes) : base(str, attributes)
		{
		}

		public NSMutableAttributedString(NSAttributedString other) : base(other.text)
		{
			attrs = new List<Dictionary<NSObject, NSObject>>(other.attrs);
		}

		public void Append(NSAttributedString attrString) => Insert(attrString, Length);

		public void Insert(NSAttributedString attrString, nint location)
		{
			text = text.Insert((int)location, attrString.text);
			attrs.InsertRange((int)location, attrString.attrs);
		}

		public void AddAttribute(NSString attributeName, NSObject value, NSRange range)
		{
			// A null value is stored as is here; the real method rejects a null value with an
			// exception.
			Change(range, run => run[attributeName] = value);
		}

		public void SetAttributes(NSDictionary attributes, NSRange range)
		{
			Change(range, run =>
			{
				run.Clear();
				if (attributes != null)
					foreach (var pair in attributes.items)
						run[pair.Key] = pair.Value;
			});
		}

		public void SetAttributes(CTStringAttributes attrs, NSRange range) => SetAttributes(attrs?.Dictionary, range);

		/// <summary>Applies the change to a copy of each distinct run dictionary in the range, so runs stay shared.</summary>
		void Change(NSRange range, Action<Dictionary<NSObject, NSObject>> change)
		{
			var copies = new Dictionary<Dictionary<NSObject, NSObject>, Dictionary<NSObject, NSObject>>();
			var end = (int)(range.Location + range.Length);
			for (var i = (int)range.Location; i < end; i++)
			{
				if (!copies.TryGetValue(attrs[i], out var copy))
				{
					copy = new Dictionary<NSObject, NSObject>(attrs[i]);
					change(copy);
					copies[attrs[i]] = copy;
				}
				attrs[i] = copy;
			}
		}
	}
}
