/*
 * Paints an expander button in three states: the background is filled with a hover colour for
 * mouse-over and selected and a plain colour otherwise, the title is drawn centred with word wrap,
 * and an up or down arrow is drawn just to the right of the text. All three registered painters
 * call the same Draw, so UseUpArrow and Title are read each time the button repaints.
 */
using System;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ElneTia.Core;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;


namespace ElneTia.Mac.Views
{
  public class ShowHideVirtualPowerButton : Button
  {
    public ShowHideVirtualPowerButton()
      : base(false)
    {
      SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
      SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
      SetPainter(r => Draw(r, ControlState.Selected), ControlState.Selected);
    }

    /// <summary>
    /// Chooses the arrow icon at draw time: up when true, down otherwise.
    /// </summary>
    public bool UseUpArrow { get; set; }

    private void Draw(CGRect bounds, ControlState state)
    {
      nfloat ArrowWidth = 12;
      nfloat ArrowHeight = 8;
      
      var c = UIGraphics.GetCurrentContext();
      
      if (state == ControlState.MouseOver || state == ControlState.Selected)
      {
        Colors.VirtualPowerExpanderBackgroundHover.SetFill();
      }
      else
      {
        Colors.VirtualPowerExpanderBackground.SetFill();
      }
      
      UIBezierPath.FromRect(bounds).Fill();

      var attributes = new UIStringAttributes
      {
        Font = UIFont.FromName("SFUIDisplay-Medium", 12), 
        ForegroundColor = Colors.GreyLighter,
        ParagraphStyle = new NSMutableParagraphStyle
        {
          Alignment = UITextAlignment.Center,
          LineBreakMode = NSLineBreakMode.ByWordWrapping
        }
      };

      var attributedText = new NSAttributedString(Title ?? string.Empty, attributes);

      // Measures the title at the button's width with no height limit, then widens the result by
      // the arrow's width so that the text and arrow are centred as one block.
      var textBounds = attributedText.BoundingRectWithSize(new CGSize(bounds.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin);
        
      textBounds = new CGRect(textBounds.X, textBounds.Y,
                               textBounds.Width + ArrowWidth, textBounds.Height);
        
      // Saving and restoring the state keeps the clip and the translation below from affecting
      // later drawing in the same context.
      c.SaveState();
        
      c.ClipToRect(bounds);
        
      // Text
      attributedText.DrawString(
        new CGRect(bounds.GetMinX(), bounds.GetMinY() + (bounds.Height - textBounds.Height) / 2,
                   bounds.Width - ArrowWidth, textBounds.Height));

      // Arrow 
      c.TranslateCTM((bounds.Width + textBounds.Width) / 2,
                     (bounds.Height - ArrowHeight) / 2);
        
      // The translation moves the origin to the right edge of the widened block centred in the
      // bounds. For example, bounds 200 wide and text 100 wide give a 112-point block and x = (200
      // + 112) / 2 = 156. The y value (height − 8) / 2 centres the 8-point arrow vertically.
      if (UseUpArrow)
      {
        Icons.DrawIconArrowUp();
      }
      else
      {
        Icons.DrawIconArrowDown();
      }

      c.RestoreState();
    }
  }
}
