/*
 * Shows a card-style dropdown row for a PoolProfilesDropdownCellViewModel. Three labels show the
 * view model's Title, PrimaryTitle and SelectedPoolProfileName, and a tap on the dropdown image
 * runs its ShowPoolProfilesCommand. All four bindings are declared on one MvvmCross binding set,
 * and they take effect only when Apply is called at the end.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells;


[Register("PoolProfilesDropdownTableViewCell")]
public class PoolProfilesDropdownTableViewCell : BaseCardTableViewCell
{
    static PoolProfilesDropdownTableViewCell()
    {
    }

    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<PoolProfilesDropdownTableViewCell, PoolProfilesDropdownCellViewModel>();
        set.Bind(TitleLabel).To(vm => vm.Title);
        set.Bind(PrimaryProfileLabel).To(vm => vm.PrimaryTitle);
        set.Bind(SelectedProfileTitle).To(vm => vm.SelectedPoolProfileName);
        // A UIImageView raises no button events, so BindTap attaches a tap gesture recognizer to
        // it, and each tap executes the bound command.
        set.Bind(DropdownButton).For(v => v.BindTap()).To(vm => vm.ShowPoolProfilesCommand);
        set.Apply();
    }

    /// <summary>
    /// ContainerView is not bound and is only released below.
    /// </summary>
    [Outlet]
    UIView ContainerView { get; set; }

    [Outlet]
    UIImageView DropdownButton { get; set; }

    [Outlet]
    UILabel PrimaryProfileLabel { get; set; }

    [Outlet]
    UILabel SelectedProfileTitle { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (ContainerView != null)
        {
            ContainerView.Dispose();
            ContainerView = null;
        }

        if (DropdownButton != null)
        {
            DropdownButton.Dispose();
            DropdownButton = null;
        }

        if (PrimaryProfileLabel != null)
        {
            PrimaryProfileLabel.Dispose();
            PrimaryProfileLabel = null;
        }

        if (SelectedProfileTitle != null)
        {
            SelectedProfileTitle.Dispose();
            SelectedProfileTitle = null;
        }

        if (TitleLabel != null)
        {
            TitleLabel.Dispose();
            TitleLabel = null;
        }
    }
}
