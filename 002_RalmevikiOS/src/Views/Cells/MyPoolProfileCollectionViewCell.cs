/*
 * Collection cell for one pool profile card. Setup paints the pool gradient into the background
 * image view and gives the main view a 16-point rounded border. ApplyBindings fills the title,
 * shortened name, size, category chip, detail image and arrow icon from
 * MyPoolProfileViewCellViewModel. It also wires the water-test and manage buttons to their
 * commands, with accessibility values drawn from the pool name.
 */
using System.CodeDom.Compiler;
using Foundation;
using Ralmevik.Core.Extensions;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Base.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Views.Base;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("MyPoolProfileCollectionViewCell")]
	public class MyPoolProfileCollectionViewCell : BaseCollectionViewCell
	{
		static MyPoolProfileCollectionViewCell()
		{
		}

		protected override void Setup()
		{
			base.Setup();
			GradientHelper.BackgroundGradient(BackgroundImageView, AppGradients.PoolsBackgroundColors, true);
			TitleLabel.Font = FormHelpers.FormTitleFont;

			MainView.Layer.BorderWidth   = FormHelpers.FieldBorderThickness;
			MainView.Layer.BorderColor   = FormHelpers.FormFieldBorderColor;
			MainView.Layer.CornerRadius  = 16;
			// MasksToBounds clips the card's subviews to the rounded border.
			MainView.Layer.MasksToBounds = true;

			UpdateConstraints();
			LayoutIfNeeded();
		}

		protected override void ApplyBindings()
		{
			var set = this.CreateBindingSet<MyPoolProfileCollectionViewCell, Ralmevik.Core.ViewModels.Cells.MyPoolProfileViewCellViewModel>();
			// TitleLabel and PoolNameLabel both show PoolName, but only PoolNameLabel goes through
			// the shortening converter below.
			set.Bind(TitleLabel).To(vm => vm.PoolName);
			set.Bind(DetailImage).To(vm => vm.BackgroundImageName);
			// PoolName is passed to the Truncate extension with limit 20 and the flag true before
			// it reaches PoolNameLabel.
			set.Bind(PoolNameLabel)
				.To(vm => vm.PoolName)
				.WithConversion(new FunctionValueConverter<string, string>(input => input.Truncate(20, true)));
			set.Bind(GallonLabel).To(vm => vm.SizeInGallons);

			// The Visibility converter turns the view model's CategoryView value into shown or
			// hidden for the category chip.
			set.Bind(CategoryView)
				.For("Visibility")
				.To(vm => vm.CategoryView)
				.WithConversion("Visibility");

			// The chip's background takes CategoryColor through the FormColor converter, which has
			// to yield a UIColor for BackgroundColor.
			set.Bind(CategoryView)
				.For(v => v.BackgroundColor)
				.To(vm => vm.CategoryColor)
				.WithConversion<FormColor>();

			set.Bind(TestWaterButton).To(vm => vm.WaterTestCommand);
			set.Bind(ManagePoolButton).To(vm => vm.ManagePoolCommand);
			// ManagePoolLabel is bound through the AsMvxLanguageBinding target to the path
			// ManagePoolBtn, not to a typed view model property.
			set.Bind(ManagePoolLabel).For("AsMvxLanguageBinding").To("ManagePoolBtn");
			// Each button gets an accessibility value through the Accessible converter, one from
			// PoolName and one from PoolNameAsTestResult, so VoiceOver can tell apart the buttons
			// of different pools.
			set.Bind(ManagePoolButton)
				.For("BindAccessibilityValue")
				.To("PoolName")
				.WithConversion<Accessible>();
			set.Bind(TestWaterButton)
				.For("BindAccessibilityValue")
				.To("PoolNameAsTestResult")
				.WithConversion<Accessible>();
			// The arrow icon is set through the Image property, so TrailingArrowIcon must be a
			// UIImage or convertible to one.
			set.Bind(SettingsIconImage)
				.For(v => v.Image)
				.To(vm => vm.TrailingArrowIcon);

			set.Apply();
		}

		[Outlet]
		private UIImageView BackgroundImageView { get; set; }

		[Outlet]
		private NSLayoutConstraint CategoryLeadingConstraint { get; set; }

		[Outlet]
		private NSLayoutConstraint CategoryTrailingConstraint { get; set; }

		[Outlet]
		private UIView CategoryView { get; set; }

		[Outlet]
		private MvxLazyImageLoadingView DetailImage { get; set; }

		[Outlet]
		private UILabel GallonLabel { get; set; }

		[Outlet]
		private UIView MainView { get; set; }

		[Outlet]
		private UIButton ManagePoolButton { get; set; }

		[Outlet]
		private UILabel ManagePoolLabel { get; set; }

		[Outlet]
		private UILabel PoolNameLabel { get; set; }

		[Outlet]
		private UIImageView SettingsIconImage { get; set; }

		[Outlet]
		private UIButton TestWaterButton { get; set; }

		[Outlet]
		private UILabel TitleLabel { get; set; }

		private void ReleaseDesignerOutlets()
		{
		}
	}
}
