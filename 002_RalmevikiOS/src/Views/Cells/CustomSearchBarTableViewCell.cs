/*
 * Draws a search bar row with a back arrow, a cart icon with an item badge, and mic and search
 * icons, all driven by ProfileCartModelCartItemCell. Taps on Search, CartIcon and ParentView run
 * TapCommand, CartCommand and BackCommand. The search background color also tints the icons and
 * the label through one shared TintColorTypeConverter. Cart counts reach SetBadge through the
 * BadgeCount binding target, while Title and RemoveBadge are called directly and both hide the
 * badge.
 */
using UIKit;
using Foundation;
using CoreGraphics;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Helpers;
using MvvmCross;
using Ralmevik.Common;
using Ralmevik.Core.Services;
using Ralmevik.SAL.Entities.Profile;
using Ralmevik.iOS.DataSource;

namespace Ralmevik.iOS.Views.Cells {
    [Register("CustomSearchBarTableViewCell")]
    public partial class CustomSearchBarTableViewCell : BaseTableViewCell {
        /// <summary>
        /// After this setter the label shows the value, the back arrow and cart icon are visible,
        /// and the mic icon, gray search icon and badge are hidden. BackArrow is hidden and then
        /// shown again, so only the last assignment counts.
        /// </summary>
        public string Title{
            set{
                BackArrow.Hidden = true;
                CartIcon.Hidden = false;
                SearchLabel.Text = value;
                MicSearchIcon.Hidden = true;
                SearchGrayIcon.Hidden = true;
                RemoveBadge();
                BackArrow.Hidden = false;
                CartIcon.Hidden = false;
            }
        }

        /// <summary>
        /// ClipsToBounds is false so the shadow, which is drawn outside the view's bounds, is not
        /// cut off. The second ShadowRadius line sets the same value of 3.
        /// </summary>
        protected override void Setup() {
            this.Search.Layer.ShadowOffset = new CGSize (0, 1);
            this.Search.Layer.ShadowRadius = 3f;
            this.Search.Layer.ShadowOpacity = 0.2f;
            this.Search.Layer.ShadowRadius = 3.0f;
            this.Search.ClipsToBounds = false;
  
        }
        protected override void ApplyBindings() {

            var set = this.CreateBindingSet<CustomSearchBarTableViewCell, ProfileCartModel.ProfileCartModelCartItemCell>();

            set.Bind(this.CartIcon).For(v => v.TintColor).To(vm => vm.CartIconTint).WithConversion(new ColorTypeConverter());
            set.Bind(this).For("BadgeCount").To(vm => vm.CartItemCount);

            set.Bind(this.CartIcon).For("TouchUpInsideCommand").To(vm => vm.CartCommand);

            set.Bind(this.CartIcon).For(v => v.Hidden).To(vm => vm.NavCart).WithConversion(new InverseBoolConverter());

            set.Bind(this.Search).For("TapCommand").To(vm => vm.TapCommand);
            set.Bind(this.BackArrow).For(v => v.Hidden).To(vm => vm.NavBack).WithConversion(new InverseBoolConverter());
            set.Bind(this.ParentView).For("TapCommand").To(vm => vm.BackCommand);

            set.Bind(this.Search).For(v => v.BackgroundColor).To(vm => vm.SearchBackgroundColor).WithConversion(new ColorTypeConverter());
            // One converter instance, built with 0.8, is shared by the three tint bindings below.
            var tintColorConverter = new BaseConverter.TintColorTypeConverter(0.8f);

            set.Bind(this.SearchGrayIcon).For(v => v.TintColor).To(vm => vm.SearchBackgroundColor).WithConversion(tintColorConverter);
            set.Bind(this.MicSearchIcon).For(v => v.TintColor).To(vm => vm.SearchBackgroundColor).WithConversion(tintColorConverter);
            set.Bind(this.SearchLabel).For(v => v.TextColor).To(vm => vm.SearchBackgroundColor).WithConversion(tintColorConverter);



            set.Bind(this.SearchLabel).For("Visibility").To(vm => vm.SearchPlaceHolder).WithConversion(new BoolToInvertedVisibilityConverter());
            set.Bind(this.SearchGrayIcon).For("Visibility").To(vm => vm.ShowVoiceSearch).WithConversion(new BoolToInvertedGoneConverter());
            // No converter is given here, so ShowVoiceSearch goes straight to the mic icon's
            // Visibility target.
            set.Bind(this.MicSearchIcon).For("Visibility").To(vm => vm.ShowVoiceSearch);


            set.Apply();
        }

        private void SetBadge(int count) {
            this.CartBadge.Layer.CornerRadius = 10;
            this.CartBadge.ClipsToBounds = true;

            // Any count of zero or below, including the 0 from RemoveBadge, hides both the badge
            // and the number. A count of 3 shows the badge with the text "3".
            if (count <= 0){
                this.CartBadge.Hidden = true;
                this.CartItemCount.Hidden = true;
            } else {
                this.CartBadge.Hidden = false;
                this.CartItemCount.Hidden = false;
                this.CartItemCount.Text = string.Format ("{0}", count);
            }

        }

        public int BadgeCount{
            set {
                SetBadge (value);
            }
        }

        /// <summary>
        /// This works like a count of 0: it hides the badge without changing the bound
        /// CartItemCount in the model.
        /// </summary>
        public void RemoveBadge(){
            SetBadge (0);
        }
    }
}
