/*
 * Collection view item that builds a TeamGroupCell as its view and hands the cell the
 * TeamGroupItemViewModel wrapped in each represented object.
 */
using System;
using AppKit;
using Foundation;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.ViewElements
{
    public class TeamCollectionViewItem : CollectionViewItem
    {
        private TeamGroupCell _view;
        
        public TeamCollectionViewItem ()
        {
        }

        public TeamCollectionViewItem(IntPtr ptr) : base(ptr)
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
                // The setter never stores into base, so the getter still returns base's value. A
                // value that is not a ValueHolder, or that wraps another type, gives the cell
                // null.
                _view.ViewModel = (value as ValueHolder)?.Value as TeamGroupItemViewModel;
            }
        }

        public TeamGroupItemViewModel ViewModel
        {
            get
            {
                return _view.ViewModel;
            }
        }

        /// <summary>
        /// _view exists only after this runs, so RepresentedObject's setter and ViewModel rely on
        /// LoadView having run first.
        /// </summary>
        public override void LoadView()
        {
            _view = new TeamGroupCell(this);
            View = _view;
        }
    }
}
