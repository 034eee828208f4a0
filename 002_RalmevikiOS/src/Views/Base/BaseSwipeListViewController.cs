/*
 * A collection-view list base. ApplyBindings builds a CollectionViewSource from the subclass's
 * collection view and cell mappings, attaches it, binds ListItems to the collection view, and
 * binds the view model's paging interaction. When that interaction raises a request, the
 * controller looks up the index path for the destination index and scrolls the collection view to
 * that item's layout position, animated or not as requested.
 */
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Platforms.Ios.Views;
using System;
using UIKit;
using CoreGraphics;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Foundation;
using System.Collections.Generic;
using Ralmevik.iOS.Tools.Helpers;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Utilities;
using Ralmevik.Core.Services;
using System.Linq;
using Ralmevik.Core.Services.Localization;
using MvvmCross;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Base;

public abstract partial class BaseSwipeListViewController<TViewModel> : BaseViewController<TViewModel>
    where TViewModel : BaseSwipeListViewModel
{
    private IMvxInteraction<PagingInteraction> _switchIndexAnimatedInteraction;

    protected BaseSwipeListViewController(nint handle) : base() { }

    protected BaseSwipeListViewController(string nibName) : base(nibName) { }

    public CollectionViewSource Source
    {
        set
        {
            CollectionView.Source = value;
        }
    }

    public IMvxInteraction<PagingInteraction> SwitchIndexAnimatedInteraction
    {
        set
        {
            _switchIndexAnimatedInteraction = value;
            // Each interaction supplied by the binding gets its Requested event routed to
            // SwitchTabAnimatedInteractionRequested.
            _switchIndexAnimatedInteraction.Requested += SwitchTabAnimatedInteractionRequested;
        }
    }

    void SwitchTabAnimatedInteractionRequested(object sender, MvxValueEventArgs<PagingInteraction> e)
    {
        // Requests that arrive before the collection view outlet exists are dropped.
        if (CollectionView == null)
        {
            return;
        }

        GotoIndex(e.Value.DestinationIndex, e.Value.Animated);
    }

    public abstract UICollectionView CollectionView { get; }
    public abstract IEnumerable<ICellMapping> ViewModelMappings { get; }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        CollectionView.ContentInset = new UIEdgeInsets(0, 0, base.BaseNavbarBottomSpace(), 0);
    }

    void GotoIndex(int index, bool animated)
    {
        // Relies on Source being the CollectionViewSource attached in ApplyBindings, since the
        // as-cast yields null for any other source.
        var indexpath = (CollectionView.Source as CollectionViewSource).ReverseXIndexPathLookup(0, index);
        var attributes = CollectionView.LayoutAttributesForItem(indexpath);
        // With no layout attributes for that path, the view scrolls to the origin. For example, an
        // item whose frame starts at (750, 0) scrolls to x 750, and an unknown item scrolls to (0,
        // 0).
        var point = attributes == null ? CGPoint.Empty : attributes.Frame.Location;

        CollectionView.SetContentOffset(point, animated);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<BaseSwipeListViewController<TViewModel>, TViewModel>();

        // The source is created and attached before the ListItems binding, which takes effect with
        // the others on set.Apply.
        var source = new CollectionViewSource { TableView = CollectionView, Mappings = ViewModelMappings };
        Source = source;
        set.Bind(CollectionView).To(vm => vm.ListItems);

        set.Bind(this).For(nameof(SwitchIndexAnimatedInteraction)).To(vm => vm.SwitchIndexInteraction);

        set.Apply();
    }
}
