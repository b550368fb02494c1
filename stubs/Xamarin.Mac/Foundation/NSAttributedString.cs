// Stand-in for Foundation.NSAttributedString: a string with attribute dictionaries over ranges of its characters,
// kept as one dictionary per UTF-16 unit (shared between neighbours with the same attributes).
// AppKit's constructors and drawing additions live in AppKit/.
using System;
using System.Collections.Generic;
using CoreText;

namespace Foundation
{
	public delegate void NSAttributedStringCallback(NSObject value, NSRange range, ref bool stop);

	public partial class NSAttributedString : NSObject
	{
		internal string text;
		internal List<Dictionary<NSObject, NSObject>> attrs;

		public NSAttributedString(string str) : this(str, (NSDictionary)null)
		{
		}

		public NSAttributedString(string str, NSDictionary attributes)
		{
			text = str ?? throw new ArgumentNullException(nameof(str));
			var run = attributes == null ? new Dictionary<NSObject, NSObject>() : new Dictionary<NSObject, NSObject>(attributes.items);
			attrs = new List<Dictionary<NSObject, NSObject>>(text.Length);
			for (var i = 0; i < text.Length; i++)
				attrs.Add(run);
		}

		public NSAttributedString(string str, CTStringAttributes attributes) : this(str, attributes?.Dictionary)
		{
		}

		public string Value => text;

		public nint Length => text.Length;

		/// <summary>The attributes at the index, and the run of characters around it that share them.</summary>
		public NSDictionary GetAttributes(nint location, out NSRange effectiveRange)
		{
			var i = (int)location;
			var run = attrs[i];
			int start = i, end = i + 1;
			while (start > 0 && attrs[start - 1] == run)
				start--;
			while (end < attrs.Count && attrs[end] == run)
				end++;
			effectiveRange = new NSRange(start, end - start);
			return new NSDictionary(run);
		}

		public void EnumerateAttribute(NSString attributeName, NSRange inRange, NSAttributedStringEnumeration options, NSAttributedStringCallback callback)
		{
			var end = (int)(inRange.Location + inRange.Length);
			var stop = false;
			for (var start = (int)inRange.Location; start < end && !stop;)
			{
				attrs[start].TryGetValue(attributeName, out var value);
				var next = start + 1;
				while (next < end && Same(attrs[next], attributeName, value))
					next++;
				callback(value, new NSRange(start, next - start), ref stop);
				start = next;
			}
		}

		static bool Same(Dictionary<NSObject, NSObject> run, NSObject key, NSObject value) =>
			run.TryGetValue(key, out var other) ? Equals(other, value) : value == null;

		public override string ToString() => text;
	}
}
