// Stand-in for AppKit's NSStringAttributes: typed access to an attributed string's attribute dictionary.
using Foundation;

namespace AppKit
{
	public class NSStringAttributes
	{
		public NSStringAttributes()
		{
			Dictionary = new NSMutableDictionary();
		}

		public NSStringAttributes(NSDictionary dictionary)
		{
			// Xamarin throws on a null dictionary and keeps the one given; this stub copies its
			// entries into a new mutable one, and null gives none.
			var copy = new NSMutableDictionary();
			if (dictionary != null)
				foreach (var pair in dictionary)
					copy[pair.Key] = pair.Value;
			Dictionary = copy;
		}

		public NSDictionary Dictionary { get; }

		public NSFont Font
		{
			get => Dictionary[NSStringAttributeKey.Font] as NSFont;
			set => Set(NSStringAttributeKey.Font, value);
		}

		public NSColor ForegroundColor
		{
			get => Dictionary[NSStringAttributeKey.ForegroundColor] as NSColor;
			set => Set(NSStringAttributeKey.ForegroundColor, value);
		}

		public NSColor BackgroundColor
		{
			get => Dictionary[NSStringAttributeKey.BackgroundColor] as NSColor;
			set => Set(NSStringAttributeKey.BackgroundColor, value);
		}

		public NSColor StrokeColor
		{
			get => Dictionary[NSStringAttributeKey.StrokeColor] as NSColor;
			set => Set(NSStringAttributeKey.StrokeColor, value);
		}

		public NSParagraphStyle ParagraphStyle
		{
			get => Dictionary[NSStringAttributeKey.ParagraphStyle] as NSParagraphStyle;
			set => Set(NSStringAttributeKey.ParagraphStyle, value);
		}

		public NSColor UnderlineColor
		{
			get => Dictionary[NSStringAttributeKey.UnderlineColor] as NSColor;
			set => Set(NSStringAttributeKey.UnderlineColor, value);
		}

		void Set(NSString key, NSObject value) => ((NSMutableDictionary)Dictionary)[key] = value;
	}
}
