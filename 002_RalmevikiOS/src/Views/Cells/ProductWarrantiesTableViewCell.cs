/*
 * Shows a protection plan section: its options sit in a nested table, and a join button appears
 * only while an option is selected. Setup builds the nested table's source and binds the view
 * model's Options both to that source and to this cell's Options setter. Each new list therefore
 * reloads the rows and then resizes the table and the button. The table height starts at 0 and
 * changes only in that setter.
 */
using System.Collections.Generic;
using System.Linq;
using Foundation;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
	[Register("ProductWarrantiesTableViewCell")]
	public partial class ProductWarrantiesTableViewCell : BaseTableViewCell
	{
		protected override void Setup()
		{
			base.Setup();
			ProtectionPlanLabel.Text = "Protection Plan";

			int cellHeight = 45;
			var set = this.CreateBindingSet<ProductWarrantiesTableViewCell, ProductWarrantiesCellViewModel>();
			var source = new MvxSimpleTableViewSource(WarrantyTableView, "ProductWarrantyTableViewCell", "ProductWarrantyTableViewCell");
			WarrantyTableView.Source = source;

			set.Bind(source).For(s => s.ItemsSource).To(vm => vm.Options);
			set.Bind(this).For(nameof(Options)).To(vm => vm.Options);
			set.Bind(this.JoinButton).For(v => v.BindTouchUpInside()).To(vm => vm.LoginCommand);

			JoinButton.TranslatesAutoresizingMaskIntoConstraints = false;

			WarrantyTableView.RowHeight = cellHeight;
			WarrantyTableView.RegisterNibForCellReuse(UINib.FromName("ProductWarrantyTableViewCell", NSBundle.MainBundle), (NSString)"ProductWarrantyTableViewCell");
			TableViewHeight.Constant = 0;


			set.Apply();
		}

		protected override void ApplyBindings()
		{
			SelectionStyle = UITableViewCellSelectionStyle.None;
		}

		NSLayoutConstraint joinButtonHeightConstraint;

		public IEnumerable<ProductWarrantyCellViewModel> Options
		{
			set
			{
				// The table is reloaded before scrolling so that row 0 exists; the scroll runs
				// only when there is at least one option, since an empty table has no row 0.
				WarrantyTableView.ReloadData();
				if (value?.Any() ?? false)
					WarrantyTableView.ScrollToRow(NSIndexPath.FromItemSection(0, 0), UITableViewScrollPosition.Top, true);
				var cellHeight = 65;
				// The table is sized at 65 points per option, so three options give 195; a null
				// list counts as zero and collapses the table.
				TableViewHeight.Constant = (value?.Count() ?? 0) * cellHeight;
				StartAnimatingLayoutChanges(0);

				// The join button shows at height 60 only when an option is selected; otherwise it
				// is hidden and its height constraint goes to 0 so it takes no space. The
				// constraint is made on the first set and reused after that.
				bool joinButtonNeeded = value?.Any(o => o.IsSelected) ?? false;
				JoinButton.Hidden = !joinButtonNeeded;
				if (joinButtonHeightConstraint == null)
				{
					joinButtonHeightConstraint = JoinButton.HeightAnchor.ConstraintEqualTo(0);
					joinButtonHeightConstraint.Active = true;
				}
				joinButtonHeightConstraint.Constant = joinButtonNeeded ? 60 : 0;
				StopAnimatingLayoutChanges();
				ReloadSuperviewRowLayoutAnimated(300);
			}
		}

		[Outlet]
		RoundedCornerButton JoinButton { get; set; }

		[Outlet]
		UIView OptionsContainer { get; set; }

		[Outlet]
		UILabel ProtectionPlanLabel { get; set; }

		[Outlet]
		NSLayoutConstraint TableViewHeight { get; set; }

		[Outlet]
		UILabel TitleLabel { get; set; }

		[Outlet]
		UITableView WarrantyTableView { get; set; }

		void ReleaseDesignerOutlets()
		{
		}
	}
}
