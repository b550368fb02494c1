/*
 * Pushes an annotation view model's style index, text and title into the modal view through
 * one-way ReactiveUI bindings, turning the style index into a color and null strings into empty
 * ones, and wires the view's edit button to the view model's open-online command.
 */
using ReactiveUI;

using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class AnnotationModalViewController : ViewController<AnnotationModalView, AnnotationViewModel>
    {
        /// <summary>
        /// Called when the view loads
        /// </summary>
        protected override void ViewDidLoad()
        {
            // The base load runs before the bindings. Because of the converters below, a null Text
            // or Title reaches the view as an empty string, never as null.
            base.ViewDidLoad();
            
            // Bind the annotation color
            this.OneWayBind(ViewModel, 
                    x => x.StyleIndex, 
                    x => x.View.AnnotationColor, 
                    index => AnnotationColors.GetColor(index));
            
            // Bind the notes text
            this.OneWayBind(ViewModel,
                    x => x.Text,
                    x => x.View.Text,
                    text => text ?? string.Empty);
            
            // Bind the title text
            this.OneWayBind(ViewModel,
                    x => x.Title,
                    x => x.View.Title,
                    title => title ?? string.Empty);
            
            // Bind the "edit" button
            this.BindCommand(ViewModel, x => x.OpenOnlineCommand,
                x => x.View.EditButton);
        }
    }
}
