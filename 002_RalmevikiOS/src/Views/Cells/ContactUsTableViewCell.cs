/*
 * Contact row cell bound to a ContactStoreCellViewModel. One binding set fills the title, the
 * contact text and the icon, and routes a tap on the contact text to the view model's command.
 */
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Contact entry row with an icon, a title and the contact text; a tap on the text contacts.
/// </summary>
[Register(nameof(ContactUsTableViewCell))]
public class ContactUsTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
        var set = this.CreateBindingSet<ContactUsTableViewCell, ContactStoreCellViewModel>();
        set.Bind(Title).To(vm => vm.Title);
        set.Bind(Contact).To(vm => vm.ContactMethod);
        // ImagePath is a string; StringToImageConvertor turns it into the UIImage the image view
        // shows.
        set.Bind(Image).For(v => v.Image).To(vm => vm.ImagePath).WithConversion<StringToImageConvertor>();
        // Contact carries two bindings, its text and a tap binding. BindTap attaches a tap gesture
        // to the label, so tapping the contact text runs ContactCommand.
        set.Bind(Contact).For(v => v.BindTap()).To(vm => vm.ContactCommand);
        set.Apply();
    }

    [Outlet]
    UILabel Contact { get; set; }

    [Outlet]
    UIImageView Image { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Disposes the three outlets and clears them; the null checks skip any already cleared.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (Contact != null)
        {
            Contact.Dispose();
            Contact = null;
        }

        if (Image != null)
        {
            Image.Dispose();
            Image = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
