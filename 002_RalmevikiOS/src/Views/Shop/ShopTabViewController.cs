/*
 * Runs the Shop tab's landing view. On load it gives the category collection view a source whose
 * selection goes to the view model's item command, registers the category cell nib and puts a
 * video view in its container. On each appearance it attaches the search bar handler and starts
 * the video; on disappearing it detaches the handler and stops the video, passing the elapsed time
 * when there is one. ApplyBindings wires the categories, store name, change button and search bar
 * to the view model.
 */
using System;
using Foundation;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.iOS.Views.Cells.Shop.ProductsListView;
using UIKit;

namespace Ralmevik.iOS.Views.Shop;

[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxTabPresentationAttribute(TabName = "Shop", TabIconName = "ic_shop_off", TabSelectedIconName = "ic_shop_on")]
[Foundation.Register(nameof(ShopTabViewController))]
public class ShopTabViewController : BaseViewController<ShopTabViewModel>
{
    private Ralmevik.iOS.CustomControls.VideoView _videoView;

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        AddSubviews();

        SearchBar.AccessibilityLabel = "SearchBar";

        // At this point the container's frame is still the nib's layout, not the final one, so the
        // video view is sized from that frame and then centered horizontally by a constraint.
        _videoView = new Ralmevik.iOS.CustomControls.VideoView((float)VideoContainerView.Frame.Width, (float)VideoContainerView.Frame.Height, 250, false, "shop");
        VideoContainerView.AddSubview(_videoView);
        _videoView.CenterXAnchor.ConstraintEqualTo(VideoContainerView.CenterXAnchor).Active = true;

        YourStoreLabel.Text = Resources.OnlineShop;
        // A null bundle means the main bundle. The reuse identifier is the nib name, so cells must
        // be dequeued with that same string.
        CategoriesCollectionView.RegisterNibForCell(UINib.FromName("CategoryCollectionViewCell", null), "CategoryCollectionViewCell");
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        // Paired with RemoveEventHandlers in ViewWillDisappear, so the handler is attached once
        // per appearance instead of piling up and running several times per edit.
        AddEventHandlers();

        // A zero elapsed time starts fresh looping playback; otherwise the stored TimeElapsed, say
        // 12.5, is passed to Play.
        if (_videoView.TimeElapsed == 0)
            _videoView.Play(isLooping: true);
        else
            _videoView.Play(_videoView.TimeElapsed);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        RemoveEventHandlers();

        // Passes the elapsed time to StopPlayer only when TimeElapsed holds a float; otherwise the
        // player is stopped without one.
        if (_videoView.TimeElapsed is float timeElapsed)
            _videoView?.StopPlayer(battery: false, timeElapsed: timeElapsed); //changing tabs
        else
            _videoView?.StopPlayer(battery: false);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();
        var set = this.CreateBindingSet<ShopTabViewController, ShopTabViewModel>();

        set.Bind(CategoriesCollectionView).To(vm => vm.ListItems);

        set.Bind(YourStoreLabel).To(vm => vm.SelectedStoreName);
        // BindTitle targets the button's title, while the next binding sends taps to
        // SelectStoreCommand.
        set.Bind(ChangeButton).For(v => v.BindTitle()).To(vm => vm.ChangeButtonText);
        set.Bind(ChangeButton).To(vm => vm.SelectStoreCommand);

        // Starting to edit fires both this command and the handler attached in AddEventHandlers.
        set.Bind(SearchBar).For(nameof(SearchBar.OnEditingStarted)).To(vm => vm.OnEditingStartedCommand);
        set.Apply();
    }

    private void AddSubviews()
    {
        CategoriesCollectionView.Source = new CollectionViewSource
        {
            TableView = CategoriesCollectionView,
            // A tapped category opens its product list (ShopTabViewModel.ItemSelectedAsync).
            SelectionChangedCommand = ViewModel.ItemSelectedCommand
        };
    }

    private void AddEventHandlers()
    {
        SearchBar.OnEditingStarted += SearchBar_OnEditingStarted;
    }

    private void RemoveEventHandlers()
    {
        SearchBar.OnEditingStarted -= SearchBar_OnEditingStarted;
    }

    void SearchBar_OnEditingStarted(object sender, System.EventArgs e)
    {
        if (sender is UISearchBar searchBar)
        {
            searchBar.SetShowsCancelButton(true, animated: true);
        }
    }

    [Outlet]
    UICollectionView CategoriesCollectionView { get; set; }

    [Outlet]
    UIButton ChangeButton { get; set; }

    [Outlet]
    UISearchBar SearchBar { get; set; }

    [Outlet]
    UIView VideoContainerView { get; set; }

    [Outlet]
    UILabel YourStoreLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (CategoriesCollectionView != null)
        {
            CategoriesCollectionView.Dispose();
            CategoriesCollectionView = null;
        }

        if (ChangeButton != null)
        {
            ChangeButton.Dispose();
            ChangeButton = null;
        }

        if (SearchBar != null)
        {
            SearchBar.Dispose();
            SearchBar = null;
        }

        if (VideoContainerView != null)
        {
            VideoContainerView.Dispose();
            VideoContainerView = null;
        }

        if (YourStoreLabel != null)
        {
            YourStoreLabel.Dispose();
            YourStoreLabel = null;
        }
    }
}
