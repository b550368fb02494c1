/*
 * Disposable view-controller contract: a controller owns a View, links to the controller that
 * presented it, receives hooks around appearing and disappearing, and adds or removes child
 * controllers.
 */
using System;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewControllers
{
    public interface IViewController : IDisposable
    {
        IViewController PresentingViewController { get; set; }

        View View { get; }

        void DidAppear();

        void DidDisappear();

        void WillAppear();

        void WillDisappear();

        void AddChildViewController(IViewController child);

        void RemoveChildViewController(IViewController child);
    }

}
