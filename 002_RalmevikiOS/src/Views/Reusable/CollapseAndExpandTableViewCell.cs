/*
 * Collapsible section row with a header label, a subtitle with an image on a detail background, a
 * footer with icon and text, and an arrow. Setup gives fixed fonts. ApplyBindings takes titles and
 * the root color from the nested Button object and other colors from string properties.
 * IsSelectedHeader hides the header text, footer, footer text and footer icon when true, and
 * drives RootView through InverseBoolWithConvertion. The text colors of the header, subtext and
 * footer, and the arrow tint, all follow HeaderTextColor.
 */
using Foundation;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.MetaResponses;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Checkout;
using Ralmevik.iOS.ViewModel.Reusable;
using Ralmevik.SAL.Utilities;
using ObjCRuntime;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Reusable
{
    [Register("CollapseAndExpandTableViewCell")]
    public class CollapseAndExpandTableViewCell : BaseTableViewCell
    {
        static CollapseAndExpandTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
            CollapsedHeaderText.Font = MetaConstants.MetropolisBold16;
            ExpandedSubText.Font = MetaConstants.MetropolisBold16;
            FooterText.Font = MetaConstants.MetropolisLight13;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            var set = CreateBindingSet<CollapseAndExpandTableViewCell, CollapseAndExpandViewModel>();
            // The root color is read from the nested Button.BackGroundColor. The second argument
            // to WithConversion is a hex color string handed to StringToUIColorValueConverter as
            // its converter parameter.
            set.Bind(RootView).For(v => v.BackgroundColor).To(vm => vm.Button.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance, "\u0023c4c4c4");
            set.Bind(ExpandedView).For(v => v.BackgroundColor).To(vm => vm.DetailColor).WithConversion(StringToUIColorValueConverter.Instance);
            // CollapsedHeaderText and FooterText both read Button.Title. The header gets it as
            // attributed text through the HTML converter; the footer gets it as plain text.
            set.Bind(CollapsedHeaderText).For(v => v.AttributedText).To(vm => vm.Button.Title).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            // ExpandedSubText gets both Text and AttributedText from ExpandLessButtonTitle; the
            // attributed binding comes later, so its update wins and the HTML formatting stays.
            set.Bind(ExpandedSubText).For(v => v.Text).To(vm => vm.ExpandLessButtonTitle);
            set.Bind(ExpandedSubText).For(v => v.AttributedText).To(vm => vm.ExpandLessButtonTitle).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            // The subtitle image goes through StringToImageValueConverter, not the
            // StringToUIImageValueConverter used for the footer and arrow images.
            set.Bind(ExpandedViewImage).For(v => v.Image).To(vm => vm.SubTitleImage).WithConversion(StringToImageValueConverter.Instance);
            set.Bind(FooterText).For(v => v.Text).To(vm => vm.Button.Title);
            set.Bind(FooterText).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(ExpandedSubText).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(CollapsedHeaderText).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(CollapsedHeaderText).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            set.Bind(FooterInfoImage).For(v => v.Image).To(vm => vm.HeaderIcon).WithConversion(StringToUIImageValueConverter.Instance);
            set.Bind(CollapsedHeaderText).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            // RootView's Hidden passes through InverseBoolWithConvertion, while the header text,
            // footer, footer text and footer icon take IsSelectedHeader directly.
            set.Bind(RootView).For(v => v.Hidden).To(vm => vm.IsSelectedHeader).WithConversion(InverseBoolWithConvertion.Instance);
            set.Bind(FooterText).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            set.Bind(Footer).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            set.Bind(FooterInfoImage).For(v => v.Hidden).To(vm => vm.IsSelectedHeader);
            // HideArrow true hides the arrow. ArrowIcon names its image and HeaderTextColor tints
            // it.
            set.Bind(ExpandCollapseImage).For(v => v.Hidden).To(vm => vm.HideArrow);
            set.Bind(ExpandCollapseImage).For(v => v.Image).To(vm => vm.ArrowIcon).WithConversion(StringToUIImageValueConverter.Instance);
            set.Bind(ExpandCollapseImage).For(v => v.TintColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance); ;
            set.Apply();
        }

        [Outlet]
        UILabel CollapsedHeaderText { get; set; }

        [Outlet]
        UIImageView ExpandCollapseImage { get; set; }

        [Outlet]
        UILabel ExpandedSubText { get; set; }

        [Outlet]
        UIView ExpandedView { get; set; }

        [Outlet]
        UIImageView ExpandedViewImage { get; set; }

        [Outlet]
        UIView Footer { get; set; }

        [Outlet]
        UIImageView FooterInfoImage { get; set; }

        [Outlet]
        UILabel FooterText { get; set; }

        [Outlet]
        UIView RootView { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so a repeated call has nothing
        /// left to dispose.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CollapsedHeaderText != null)
            {
                CollapsedHeaderText.Dispose();
                CollapsedHeaderText = null;
            }

            if (ExpandCollapseImage != null)
            {
                ExpandCollapseImage.Dispose();
                ExpandCollapseImage = null;
            }

            if (ExpandedSubText != null)
            {
                ExpandedSubText.Dispose();
                ExpandedSubText = null;
            }

            if (ExpandedView != null)
            {
                ExpandedView.Dispose();
                ExpandedView = null;
            }

            if (ExpandedViewImage != null)
            {
                ExpandedViewImage.Dispose();
                ExpandedViewImage = null;
            }

            if (Footer != null)
            {
                Footer.Dispose();
                Footer = null;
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
        }
    }
}
