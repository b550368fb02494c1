/*
 * Collection view item that builds a VideoGroupCell as its view and passes it the
 * VideoGroupItemViewModel wrapped in each represented object.
 */
using System;
using AppKit;
using Foundation;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
    public class VideoCollectionViewItem : CollectionViewItem
    {
        private VideoGroupCell _view;

        public VideoCollectionViewItem ()
        {
        }

        public VideoCollectionViewItem(IntPtr ptr) : base(ptr)
        {
        }

        public override NSObject RepresentedObject
        {
            get
            {
                return base.RepresentedObject;
            }
            set
            {
                // Nothing is stored in base, so the getter keeps returning base's value. A
                // non-ValueHolder value, or one wrapping another type, sets the cell's view model
                // to null.
                _view.ViewModel = (value as ValueHolder)?.Value as VideoGroupItemViewModel;
            }
        }

        public VideoGroupItemViewModel ViewModel
        {
            get { return _view.ViewModel; }
        }

        public override void LoadView ()
        {
            // The cell is created here, so RepresentedObject's setter and ViewModel need LoadView
            // to have run first.
            View = _view = new VideoGroupCell (this);
        }
    }
}
