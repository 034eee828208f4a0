/*
 * Collapsible row that shows a selected item with a header, a title, a favorite icon and an arrow.
 * Setup gives fixed fonts and colors, and ApplyBindings then replaces some of those colors with
 * view model strings. IsSelectedHeader switches the layout. The footer text, footer image and
 * collapsed icon bind to it directly, while RootView goes through InverseBoolWithConvertion. Item
 * text and the favorite icon come from nested paths under SelectedItem.attributes.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Reusable;
using Ralmevik.SAL.Utilities;
using ObjCRuntime;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Reusable
{
    [Register("CollapseAndExpandCollectionTableViewCell")]
    public class CollapseAndExpandCollectionTableViewCell : BaseTableViewCell
    {
        static CollapseAndExpandCollectionTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
            // The white header color set here is replaced once the HeaderTextColor binding
            // applies. The Charcoal title color stays, since SelectedItemTitleText has no
            // TextColor binding. The white footer color is likewise replaced by HeaderTextColor.
            SelectedItemHeaderText.Font = MetaConstants.MetropolisMedium14;
            SelectedItemHeaderText.TextColor = ColorConstants.White;
            SelectedItemTitleText.Font = MetaConstants.MetropolisMedium14;
            SelectedItemTitleText.TextColor = ColorConstants.Charcoal;
            FooterText.Font = MetaConstants.MetropolisRegular12;
            FooterText.TextColor = ColorConstants.White;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = CreateBindingSet<CollapseAndExpandCollectionTableViewCell, CollapseAndExpandCollectionViewModel>();
            set.Bind(ExpandedView).For(v => v.BackgroundColor).To(vm => vm.DetailColor).WithConversion(StringToUIColorValueConverter.Instance);
            // The header label reads merchandisingHierarchyLabel through the nested
            // SelectedItem.attributes path.
            set.Bind(SelectedItemHeaderText).For(v => v.Text).To(vm => vm.SelectedItem.attributes.merchandisingHierarchyLabel);
            set.Bind(SelectedItemHeaderText).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(SelectedItemTitleText).For(v => v.AttributedText).To(vm => vm.SelectedItem.attributes.baseProductShortDesc).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            set.Bind(RootView).For(v => v.BackgroundColor).To(vm => vm.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            // FooterText has Text bound to SelectedHeader and AttributedText bound to
            // ExpandLessButtonTitleAttributed. On a UILabel, setting either replaces the other, so
            // whichever update arrives last decides what the label shows.
            set.Bind(FooterText).For(v => v.Text).To(vm => vm.SelectedHeader);
            set.Bind(FooterText).For(v => v.AttributedText).To(vm => vm.ExpandLessButtonTitleAttributed).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            set.Bind(FooterText).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            // When IsSelectedHeader is true, CollapsedHeaderIcon, FooterText and FooterInfoImage
            // are hidden. The collapsed icon and FooterInfoImage share one image name, HeaderIcon.
            set.Bind(CollapsedHeaderIcon).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            set.Bind(FooterInfoImage).For(v => v.Image).To(vm => vm.HeaderIcon).WithConversion(StringToUIImageValueConverter.Instance);
            set.Bind(CollapsedHeaderIcon).For(v => v.Image).To(vm => vm.HeaderIcon).WithConversion(StringToUIImageValueConverter.Instance);
            set.Bind(RootView).For(v => v.Hidden).To(vm => vm.IsSelectedHeader).WithConversion(InverseBoolWithConvertion.Instance);
            set.Bind(FooterText).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            set.Bind(FooterInfoImage).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            // HideFavIcon and HideArrow map straight to Hidden, so true hides the favorite icon or
            // the arrow.
            set.Bind(SelectedItemFavoriteIcon).For(v => v.Hidden).To(vm => vm.HideFavIcon);
            set.Bind(ExpandCollapseImage).For(v => v.Hidden).To(vm => vm.HideArrow);
            set.Bind(ExpandCollapseImage).For(v => v.Image).To(vm => vm.ArrowIcon).WithConversion(StringToUIImageValueConverter.Instance);
            // Tinting the arrow with HeaderTextColor keeps it the same color as the header and
            // footer text. The tint only changes an image that is rendered as a template.
            set.Bind(ExpandCollapseImage).For(v => v.TintColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(SelectedItemFavoriteIcon).For(v => v.Image).To(vm => vm.SelectedItem.attributes.selectedFavoriteIcon).WithConversion(StringToUIImageValueConverter.Instance);
            set.Apply();
        }

        [Outlet]
        UIImageView CollapsedHeaderIcon { get; set; }

        [Outlet]
        UIImageView ExpandCollapseImage { get; set; }

        [Outlet]
        UIView ExpandedView { get; set; }

        [Outlet]
        UIImageView FooterInfoImage { get; set; }

        [Outlet]
        UILabel FooterText { get; set; }

        [Outlet]
        UIView RootView { get; set; }

        [Outlet]
        UIImageView SelectedItemFavoriteIcon { get; set; }

        [Outlet]
        UILabel SelectedItemHeaderText { get; set; }

        [Outlet]
        UILabel SelectedItemTitleText { get; set; }

        /// <summary>
        /// Disposes every outlet that is still set and clears it, so a second call releases
        /// nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CollapsedHeaderIcon != null)
            {
                CollapsedHeaderIcon.Dispose();
                CollapsedHeaderIcon = null;
            }

            if (ExpandCollapseImage != null)
            {
                ExpandCollapseImage.Dispose();
                ExpandCollapseImage = null;
            }

            if (ExpandedView != null)
            {
                ExpandedView.Dispose();
                ExpandedView = null;
            }

            if (FooterInfoImage != null)
            {
                FooterInfoImage.Dispose();
                FooterInfoImage = null;
            }

            if (FooterText != null)
            {
                FooterText.Dispose();
                FooterText = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (SelectedItemFavoriteIcon != null)
            {
                SelectedItemFavoriteIcon.Dispose();
                SelectedItemFavoriteIcon = null;
            }

            if (SelectedItemHeaderText != null)
            {
                SelectedItemHeaderText.Dispose();
                SelectedItemHeaderText = null;
            }

            if (SelectedItemTitleText != null)
            {
                SelectedItemTitleText.Dispose();
                SelectedItemTitleText = null;
            }
        }
    }
}
