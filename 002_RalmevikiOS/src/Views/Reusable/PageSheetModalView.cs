/*
 * Wraps a page-sheet layout built in a nib. The nib loader connects outlets for a title, a table,
 * a close control, a buttons container and two buttons. Four of them are exposed read-only through
 * the public properties, and ReleaseDesignerOutlets disposes every outlet and clears it.
 */
using System;
using CoreGraphics;
using Foundation;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.CustomControls;
using UIKit;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Views.Cells.PageSheetCustomView;
using ObjCRuntime;

namespace Ralmevik.iOS.Views.Reusable;

/// <summary>
/// Registers the class with the Objective-C runtime under this name, which is how a nib or
/// storyboard finds it.
/// </summary>
[Register("PageSheetModalView")]
public class PageSheetModalView : UIView
{
    public UITableView UITableView => ModalTableView;

    public UIView UICloseButton => CloseButton;

    public UIView ActionContainer => ButtonsContainer;

    public UILabel TitleLabel => ModalTitle;

    public PageSheetModalView() { }

    /// <summary>
    /// Used when a managed wrapper is made for an existing native view.
    /// </summary>
    public PageSheetModalView(nint handle) : base(handle) { }

    /// <summary>
    /// Used when the view is decoded from a nib or storyboard archive.
    /// </summary>
    public PageSheetModalView(NSCoder coder) : base(coder) { }

    protected PageSheetModalView(NSObjectFlag t) : base(t) { }

    public PageSheetModalView(CGRect frame) : base(frame) { }

    [Outlet]
    RoundedCornerButton ActionButton { get; set; }

    [Outlet]
    UIView ButtonsContainer { get; set; }

    [Outlet]
    RoundedCornerButton CancelButton { get; set; }

    [Outlet]
    UIView CloseButton { get; set; }

    [Outlet]
    UITableView ModalTableView { get; set; }

    [Outlet]
    UILabel ModalTitle { get; set; }

    /// <summary>
    /// Each outlet is null-checked before Dispose, then set to null so the disposed native object
    /// can't be reached through it again.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (ActionButton != null)
        {
            ActionButton.Dispose();
            ActionButton = null;
        }

        if (ButtonsContainer != null)
        {
            ButtonsContainer.Dispose();
            ButtonsContainer = null;
        }

        if (CancelButton != null)
        {
            CancelButton.Dispose();
            CancelButton = null;
        }

        if (CloseButton != null)
        {
            CloseButton.Dispose();
            CloseButton = null;
        }

        if (ModalTableView != null)
        {
            ModalTableView.Dispose();
            ModalTableView = null;
        }

        if (ModalTitle != null)
        {
            ModalTitle.Dispose();
            ModalTitle = null;
        }
    }
}
