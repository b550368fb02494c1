/*
 * Builds the device-pairing help modal, 574 points wide. It has a fixed-height header, a
 * scrollable content area and a fixed-height footer. The content stacks an intro line, a spacer,
 * Bluetooth and ANT help views and a links view vertically inside a scroll view. The static
 * CreateSolution helper builds numbered "Solution N:" paragraphs with clickable links and forwards
 * each link click to an optional callback.
 */
using System;
using System.Reactive.Subjects;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using static ElneTia.Mac.PaintCode.Base.UIFont;

namespace ElneTia.Mac.Views
{
	public class DeviceHelpView : View, IModalView
	{
		#region Properties
		public DeviceHelpViewHeader Header { get; } = new DeviceHelpViewHeader { TranslatesAutoresizingMaskIntoConstraints = false };
		public DeviceHelpViewContent Content { get; } = new DeviceHelpViewContent { TranslatesAutoresizingMaskIntoConstraints = false };
		public DeviceHelpViewFooter Footer { get; } = new DeviceHelpViewFooter { TranslatesAutoresizingMaskIntoConstraints = false };

		public Subject<bool> Shown { get; } = new Subject<bool>();
		public nfloat ModalWidth { get { return 574; } }

		#endregion //Properties

		public DeviceHelpView()
		{
			AddSubview(Header);
			AddSubview(Content);
			AddSubview(Footer);

			// The header is fixed at 80 points and the footer at 40. With 20-point gaps between
			// the parts, the content takes whatever height remains in the modal.
			this.AddConstraints(
				Header.AtLeftOf(this, 60F),
				Header.AtTopOf(this, 30F),
				Header.AtRightOf(this, 30F),
				Header.Height().EqualTo(80F));

			this.AddConstraints(
				Content.WithSameLeft(Header),
				Content.Below(Header, 20F),
				Content.WithSameRight(Header));

			this.AddConstraints(
				Footer.WithSameLeft(Header),
				Footer.Below(Content, 20F),
				Footer.WithSameRight(Header),
				Footer.AtBottomOf(this, 30F),
				Footer.Height().EqualTo(40F));
		}

		/// <summary>
		/// For index 2 the bold prefix reads "Solution 2: " and is placed in front of the formatted
		/// text. onLinkClicked may be null, in which case link clicks are ignored.
		/// </summary>
		public static TextBlock CreateSolution(int index, string text, Action<EventArgs<string>> onLinkClicked = null)
		{
			var strong = new NSAttributedString(
				string.Format("Solution {0}: ", index),
				new NSStringAttributes
				{
					Font = FromName("SFUIDisplay-Bold", 14.0F),
					ForegroundColor = Colors.CharcoalLight
				});

			// The formatted text is wrapped in a mutable string so the bold prefix can be inserted
			// at position 0, making it the first run.
			var normal = new NSMutableAttributedString(HyperlinkTextBlock.Format(text, 14F));
			normal.Insert(strong, 0);

			var label = new HyperlinkTextBlock
			{
				AttributedStringValue = normal,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// The lambda captures the callback, so each click invokes the callback that was passed
			// when this label was created.
			label.LinkClicked += (s, e) => { onLinkClicked?.Invoke(e); };
			// Low compression resistance lets the paragraph wrap; on Yosemite an explicit
			// 490-point wrap width is set as well.
			label.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				label.PreferredMaxLayoutWidth = 490F;
			}

			return label;
		}
	}

	#region DeviceHelpViewContent

	public class DeviceHelpViewContent : View
	{
		#region Properties

		public AntHelpView AntHelpView { get; } = new AntHelpView();
		public BluetoothHelpView BluetoothHelpView { get; } = new BluetoothHelpView();
		public DeviceHelpLinksView LinksView { get; } = new DeviceHelpLinksView { TranslatesAutoresizingMaskIntoConstraints = false };

		#endregion //Properties

		public DeviceHelpViewContent()
		{
			var header = new TextBlock
			{
				FontSize = 15F,
				StringValue = "Need help getting your device paired and set up? Try one of these solutions first.",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			header.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				header.PreferredMaxLayoutWidth = 490F;
			}

			// The stack decides the order, top to bottom, and the inline Spacer adds a fixed
			// 20-point gap under the intro.
			var layout = new VerticalStackView { TranslatesAutoresizingMaskIntoConstraints = false };
			layout.AddSubviews(
				header,
				new Spacer(new CGSize(0F, 20F)),
				BluetoothHelpView,
				AntHelpView,
				LinksView);

			var scroll = new ScrollView(false)
			{
				DocumentView = layout,
				VerticalScroller = new ScrollBarLight(),
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			// disable horizontal scrolling
			scroll.AddConstraints(
				layout.WithSameLeft(scroll.ContentView),
				layout.WithSameTop(scroll.ContentView),
				layout.WithSameRight(scroll.ContentView));

			AddSubview(scroll);
			// The scroll view fills this view, so the scrollable area is exactly the space the
			// modal leaves for content.
			this.AddConstraints(scroll.SameAs(this));
		}
	}

	#endregion //DeviceHelpViewContent
}
