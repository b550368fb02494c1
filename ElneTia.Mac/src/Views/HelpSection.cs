/*
 * Builds the section's content in code with Auto Layout: a vertical stack is pinned to the
 * section, and the caller gets back the solution labels.
 */
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// Fills a device help section: its title, then its numbered solutions, one under the other.
    /// </summary>
    public static class HelpSection
    {
        public static List<TextBlock> Build(View section, string title, params string[] solutions)
        {
            section.TranslatesAutoresizingMaskIntoConstraints = false;
            var heading = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 16f, StringValue = title, TextColor = Colors.Charcoal, TranslatesAutoresizingMaskIntoConstraints = false };
            // Numbering starts at 1, so the first string becomes solution 1.
            var labels = solutions.Select((text, i) => DeviceHelpView.CreateSolution(i + 1, text)).ToList();
            var layout = new VerticalStackView { TranslatesAutoresizingMaskIntoConstraints = false };
            // Stack order: a 20-point spacer, the heading, then a 10-point spacer before each
            // label; with two solutions that makes six views.
            layout.AddSubviews(new NSView[] { new Spacer(new CGSize(0F, 20F)), heading }.Concat(labels.SelectMany(l => new NSView[] { new Spacer(new CGSize(0F, 10F)), l })).ToArray());
            section.AddSubview(layout);
            section.AddConstraints(layout.SameAs(section));
            return labels;
        }
    }
}
