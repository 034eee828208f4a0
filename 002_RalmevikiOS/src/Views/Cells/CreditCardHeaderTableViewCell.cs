/*
 * Renders one row of the credit-card option table. ApplyBindings binds RadioButtonImage's
 * visibility to ShowSelectedImage through the nested BoolToGoneConverter, which inherits
 * MvvmCross's visibility converter without changes.
 */
using UIKit;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.SAL.Entities.Profile;
using Ralmevik.iOS.DataSource;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CreditCardHeaderTableViewCell")]
    public partial class CreditCardHeaderTableViewCell : BaseTableViewCell
    {

        /// <summary>
        /// There is nothing to prepare here, because all state arrives through the binding.
        /// </summary>
        protected override void Setup()
        {

        }

        protected override void ApplyBindings()
        {
            // The data context must be a CreditCardHeaderCellViewModel for the ShowSelectedImage
            // path to resolve.
            var set = this.CreateBindingSet<CreditCardHeaderTableViewCell, Core.ViewModels.Cells.CreditCardHeaderCellViewModel>();


            set.Bind(RadioButtonImage)
                .For("Visibility")
                .To(vm => vm.ShowSelectedImage)
                .WithConversion<CreditCardHeaderTableViewCell.BoolToGoneConverter>();
            set.Apply();
        }

        /// <summary>Shows the view while the value is true; takes it out of the layout while false.</summary>
        public class BoolToGoneConverter : MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter
        {
        }

    }
}
