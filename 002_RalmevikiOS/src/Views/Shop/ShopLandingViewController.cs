/*
 * Defines four list screens built the same way. Each subclasses the list base class with its view
 * model, maps cell view model names to cell names, and in ApplyBindings builds a binding set that
 * feeds ListItems into a table and applies it. The Shop landing screen is a tab, and it also
 * listens to an Affirm interaction from its view model through a property setter. The warranty
 * screens and the ZIP code screen pass a PageViews value to the base constructor. The warranty
 * screens are shown modally inside a navigation controller, and the ZIP code screen reports itself
 * to New Relic when its bound flag is true.
 */
using System.Collections.Generic;
using ValvoDor;
using Foundation;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Core.ViewModels.Shop.Interfaces;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Helpers.Interface;
using Ralmevik.iOS.Tools.Helpers.Mapping;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Views.Cells.Shop.ProductsListView;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using UIKit;

namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// Presents the screen as the tab named Shop, using the on icon name while selected and the off
/// icon name otherwise.
/// </summary>
[Foundation.Register("ShopLandingViewController")]
[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxTabPresentationAttribute(TabName = "Shop", TabIconName = "ic_shop_off", TabSelectedIconName = "ic_shop_on")]
public class ShopLandingViewController : BaseListViewController<ShopLandingViewModel>, IAffirmPrequalDelegate
{
    private int lastAddonMargin = 0;

    private IMvxInteraction<double> _affirmPromotionDisplay;

    private bool _loadDone;

    public override UITableView? TableView => Table;

    /// <summary>
    /// Setter-only so the binding can hand in the interaction. It detaches from the previous
    /// interaction before attaching to the new one, so after setting A and then B, only B's
    /// requests reach SetAffirmPromotionDisplay; a null value just detaches.
    /// </summary>
    public IMvxInteraction<double> AffirmPromotionDisplay
    {
        set
        {
            if (_affirmPromotionDisplay != null)
                _affirmPromotionDisplay.Requested -= SetAffirmPromotionDisplay;

            _affirmPromotionDisplay = value;

            if (_affirmPromotionDisplay != null)
                _affirmPromotionDisplay.Requested += SetAffirmPromotionDisplay;
        }
    }

    public bool LoadDone { set => _loadDone = value; }

    public override IEnumerable<ICellMapping> ViewModelMappings => [];

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<ShopLandingViewController, ShopLandingViewModel>();
        set.Bind(Table).To(vm => vm.ListItems).WithMappings(ViewModelMappings);
        // One-way: each new AffirmInteraction from the view model goes through the
        // AffirmPromotionDisplay setter.
        set.Bind(this).For(nameof(AffirmPromotionDisplay)).To(vm => vm.AffirmInteraction).OneWay();
        LoadDone = true;
        set.Apply();
    }

    private void SetAffirmPromotionDisplay(object sender, MvxValueEventArgs<double> e)
    {
    }

    private void OnAffirmPromotionSuccessRecentView(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
    {
    }

    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {
    }

    [Outlet]
    UITableView Table { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (Table != null)
        {
            Table.Dispose();
            Table = null;
        }
    }
}

/// <summary>
/// Presents the screen modally, full screen, inside a navigation controller.
/// </summary>
[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentationAttribute(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
public class WarrantyCreateAccountViewController : BaseListViewController<WarrantyCreateAccountViewModel>
{
    UIButton _anchorButton;
    /// <summary>
    /// Passes the base class the PageViews entry for this screen.
    /// </summary>
    public WarrantyCreateAccountViewController() : base(PageViews.WarrantyNewAccount) { }

    /// <summary>
    /// Most mappings take both names from nameof, so renames follow automatically.
    /// DropDownTableViewCell and PrivacyPolicyTableViewCell are plain strings and must be kept in
    /// step with their cell classes by hand.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings =>
        new List<ICellMapping>
        {
            this.CreateCellViewModelMapping(nameof(ProductCellViewModel), nameof(ProductTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(CreateAccountHeaderCellViewModel), nameof(CreateAccountHeaderTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(EntryCellViewModel), nameof(EntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(EntryCellViewModel), nameof(EntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(PasswordEntryCellViewModel), nameof(PasswordEntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(PasswordRequirementCellViewModel), nameof(PasswordRequirementTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(PasswordEntryCellViewModel), nameof(PasswordEntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(PasswordRequirementCellViewModel), nameof(PasswordRequirementTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(EntryCellViewModel), nameof(EntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(ButtonCellViewModel), nameof(ButtonTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(ButtonCellViewModel), nameof(ButtonTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(ButtonCellViewModel), nameof(ButtonTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(ToggleCellViewModel), nameof(ToggleTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(DropDownCellViewModel), "DropDownTableViewCell", UpdateCell),
            this.CreateCellViewModelMapping(nameof(PrivacyPolicyCellViewModel), "PrivacyPolicyTableViewCell", UpdateCell),
        };

    public override void LoadView()
    {
        base.LoadView();
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<WarrantyCreateAccountViewController, WarrantyCreateAccountViewModel>();
        set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);
        // ListTableView comes from the base class; each ListItems entry gets the cell its view
        // model type maps to.
        set.Bind(ListTableView).To(vm => vm.ListItems).WithMappings(ViewModelMappings);
        set.Apply();
    }
}

/// <summary>
/// Modal presentation wrapped in a navigation controller, with no presentation style set here.
/// </summary>
[MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentationAttribute(WrapInNavigationController = true)]
public class WarrantyLoginViewController : BaseListViewController<WarrantyLoginViewModel>
{
    public WarrantyLoginViewController() : base(PageViews.AccountWarranty) { }

    /// <summary>
    /// StaySignedInTableViewCell is the only cell name given as a string literal here, so it does
    /// not follow a rename of its class.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings =>
        new List<ICellMapping>
        {
                this.CreateCellViewModelMapping(nameof(ProductCellViewModel), nameof(ProductTableViewCell), UpdateCell),
                this.CreateCellViewModelMapping(nameof(EntryCellViewModel), nameof(EntryTableViewCell), UpdateCell),
                this.CreateCellViewModelMapping(nameof(ButtonCellViewModel), nameof(ButtonTableViewCell), UpdateCell),
                this.CreateCellViewModelMapping(nameof(PasswordEntryCellViewModel), nameof(PasswordEntryTableViewCell), UpdateCell),
                this.CreateCellViewModelMapping(nameof(StaySignedInCellViewModel), "StaySignedInTableViewCell", UpdateCell),
                this.CreateCellViewModelMapping(nameof(PasswordResetPromptCellViewModel), nameof(PasswordResetPromptTableViewCell), UpdateCell),
                this.CreateCellViewModelMapping(nameof(ButtonCellViewModel), nameof(ButtonTableViewCell), UpdateCell)
        };

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

}

/// <summary>
/// Has no presentation attribute, so how it is shown is left to the presenter's default.
/// </summary>
public class ZipCodeViewController : BaseListViewController<ZipCodeViewModel>
{
    UIButton _anchorButton;
    public override IEnumerable<ICellMapping> ViewModelMappings =>
        
        [
            this.CreateCellViewModelMapping(nameof(CloseCellViewModel), nameof(CloseTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(EntryCellViewModel), nameof(EntryTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(TextHeaderCellViewModel), nameof(TextHeaderTableViewCell), UpdateCell),
            this.CreateCellViewModelMapping(nameof(PlainTextCellViewModel), nameof(PlainTextTableViewCell), UpdateCell)
        ];

    public ZipCodeViewController() : base(PageViews.ClientZipCode) { }

    public override void LoadView()
    {
        base.LoadView();
        // Lets the content scroll 100 points past its last row; the top, left and right insets
        // stay at 0.
        ListTableView.ContentInset = new UIEdgeInsets(top: 0, left: 0, bottom: 100, right: 0);
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<ZipCodeViewController, ZipCodeViewModel>();
        set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);
        set.Bind(ListTableView).To(vm => vm.ListItems).WithMappings(ViewModelMappings);
        // Copies the view model's NewRelicAction into this controller's property, which
        // ViewWillAppear checks.
        set.Bind(this).For(v => v.NewRelicAction).To(vm => vm.NewRelicAction);
        set.Apply();
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        // Only a true value reports the screen to New Relic on an appearance; any other value
        // skips the call.
        if (NewRelicAction == true)
        {
            MyNewRelicHelper.Screen(this);
        }
    }
}
