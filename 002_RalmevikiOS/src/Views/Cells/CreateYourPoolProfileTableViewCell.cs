/*
 * Card cell that invites the user to set up a pool profile. Its two labels and its button are
 * bound to a CreateYourPoolProfileCellViewModel in one binding set. The button takes both its
 * title and its command from the view model. ContainerView is an outlet with no binding.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CreateYourPoolProfileTableViewCell))]
public class CreateYourPoolProfileTableViewCell : BaseCardTableViewCell
{
    /// <summary>
    /// The texts and the add button's command come from the cell view model.
    /// </summary>
    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<CreateYourPoolProfileTableViewCell, CreateYourPoolProfileCellViewModel>();
        set.Bind(TitleLabel).To(vm => vm.Title);
        set.Bind(SubtitleLabel).To(vm => vm.Subtitle);
        // For("Title") targets the button's title by name. The next binding names no property, so
        // it targets the button's tap. The button therefore shows ButtonTitle and runs
        // CreatePoolProfileCommand.
        set.Bind(AddPoolOrSpaButton).For("Title").To(vm => vm.ButtonTitle);
        set.Bind(AddPoolOrSpaButton).To(vm => vm.CreatePoolProfileCommand);
        set.Apply();
    }

    [Outlet]
    RoundedCornerButton AddPoolOrSpaButton { get; set; }

    [Outlet]
    UIView ContainerView { get; set; }

    [Outlet]
    UILabel SubtitleLabel { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    /// <summary>
    /// Disposes each of the four outlets and sets it to null; the null checks make a repeat call
    /// skip them.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (AddPoolOrSpaButton != null)
        {
            AddPoolOrSpaButton.Dispose();
            AddPoolOrSpaButton = null;
        }

        if (ContainerView != null)
        {
            ContainerView.Dispose();
            ContainerView = null;
        }

        if (SubtitleLabel != null)
        {
            SubtitleLabel.Dispose();
            SubtitleLabel = null;
        }

        if (TitleLabel != null)
        {
            TitleLabel.Dispose();
            TitleLabel = null;
        }
    }
}
