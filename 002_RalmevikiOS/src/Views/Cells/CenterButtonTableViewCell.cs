/*
 * Shows one centred RoundedCornerButton whose title, command and enabled state all come from
 * CenterButtonCellViewModel. All three bindings target the same control and are switched on
 * together by a single Apply call.
 */
using Ralmevik.DTO;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.CustomControls;
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CenterButtonTableViewCell")]
    public class CenterButtonTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        /// <summary>
        /// The button shows the view model's title and runs its command while enabled.
        /// </summary>
        static CenterButtonTableViewCell() { }
        protected override void ApplyBindings()
        {
            // The typed set ties each To expression to CenterButtonCellViewModel's members when
            // the code compiles.
            var set = this.CreateBindingSet<CenterButtonTableViewCell, Ralmevik.Core.ViewModels.Cells.CenterButtonCellViewModel>();
            set.Bind(CenterButton).For(v => v.BindTitle()).To(vm => vm.Title);
            set.Bind(CenterButton).To(vm => vm.ActionCommand);
            set.Bind(CenterButton).For(v => v.Enabled).To(vm => vm.IsEnabled);
            set.Apply();
        }
        #region private properties


        /// <summary>
        /// The only outlet in the cell. It must be connected in the layout file before
        /// ApplyBindings runs, because every binding targets it.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("CenterButton")]
        private Ralmevik.iOS.CustomControls.RoundedCornerButton CenterButton { get; set; }
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion

    }
}
