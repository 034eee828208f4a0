using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Reusable;
using MvvmCross.ViewModels;
using System;
using CoreGraphics;
using UIKit;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Binding.BindingContext;


namespace Ralmevik.iOS.View.Base;

public abstract class BasePageSheetListViewController<TViewModel> : BaseListViewController<TViewModel>
    where TViewModel : BaseBottomSheetDialogViewModel
{
    /// <summary>
    /// Null unless LoadView has installed a PageSheetModalView as the root view.
    /// </summary>
    protected PageSheetModalView PageSheetModalView => View as PageSheetModalView;
    
    private readonly UIBarButtonItem _rightButton;
    
    protected BasePageSheetListViewController() { }

    protected BasePageSheetListViewController(nint handle) : base(handle) { }

    protected BasePageSheetListViewController(string nibName) : base(nibName) { }


    /// <summary>
    /// The sheet view comes from its nib and its table is set before base.LoadView. The base keeps
    /// this table but assigns it to View, so the sheet view is put back as the view after it.
    /// </summary>
    public override void LoadView()
    {
        var sheet = (PageSheetModalView)UINib.FromName(nameof(PageSheetModalView), null).Instantiate(null, null)[0];

        TableView = sheet.UITableView;
        
        base.LoadView();
        View = sheet;
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var bindings = this.CreateBindingSet<BasePageSheetListViewController<TViewModel>, TViewModel>();
        // Binds the title a second time, this time through the typed Title property of the sheet
        // view model.
        bindings.Bind(this).For(v => v.NavigationItemTitle).To(vm => vm.ViewTitle);

        bindings.Apply();
    }
}
