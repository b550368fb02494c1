/*
 * A modal view exposes its width and a Subject<bool> named Shown that observers can subscribe to.
 */
using System;
using CoreGraphics;
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using System.Reactive.Subjects;

namespace ElneTia.Mac.Views
{
    public interface IModalView
    {
        nfloat ModalWidth { get; }

        Subject<bool> Shown { get; }
    }
}
