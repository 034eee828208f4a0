/*
 * Lists subscription rows in a table kept in editing mode, with a themed button laid over the
 * bottom of the view whose title and tap come from the view model.
 */
using System.Collections.Generic;
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.View.Checkout.SectionDataSource;
using Ralmevik.Core.ViewModels.Checkout;
using MvvmCross;
using Ralmevik.Core.ViewModels.Store;

namespace Ralmevik.iOS.Views.Checkout
{
	[MvxModalPresentation(WrapInNavigationController = true)]
	public class ModifySubscriptionViewController : BaseListViewController<ModifySubscriptionViewModel>
	{
		private RoundedCornerButton _anchorButton;

		public override IEnumerable<ICellMapping> ViewModelMappings => ModifySubscriptionViewMappings.Mappings;

		public override void LoadView()
		{
			base.LoadView();

			_anchorButton = new RoundedCornerButton(UIButtonType.Custom);
			// The frame is fixed once here: 16-point side margins and a 50-point height, sitting
			// 16 points above the bottom safe-area inset; for an 844-point-high, 390-wide view
			// with a 34-point inset that gives y = 744 and width 358.
			_anchorButton.Frame = new CoreGraphics.CGRect(16,
				View.Frame.Height - View.SafeAreaInsets.Bottom - 16 - 50,
				View.Frame.Width - 32,
				50);

			_anchorButton.BackgroundColor = UIColor.Clear;
			_anchorButton.VerticalAlignment = UIControlContentVerticalAlignment.Fill;
			_anchorButton.ContentEdgeInsets = new UIEdgeInsets(16, 16, 16, 16);
			_anchorButton.ApplyThemingForStyleId("DarkButton");

			View.AddSubview(_anchorButton);
			TableView.SetEditing(true, true);
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<ModifySubscriptionViewController, ModifySubscriptionViewModel>();

			set.Bind(_anchorButton.TitleLabel).For(v => v.Text).To(vm => vm.AnchorButtonTitle);
			set.Bind(_anchorButton).To(vm => vm.AnchorButtonCommand);

			set.Apply();
		}
	}
}
