using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The reported-problems history, laid out from the chemical history's nib
    /// (WaterTestChemicalHistoryViewController): a view is found by its view model's own type.
    /// </summary>
    [Register("WaterTestVisibleProblemsHistoryViewController")]
    public class WaterTestVisibleProblemsHistoryViewController : BaseViewController<WaterTestVisibleProblemsHistoryViewModel>
    {
        [Outlet]
        UICollectionView CollectionView { get; set; }

        [Outlet]
        UICollectionViewFlowLayout FlowLayout { get; set; }

        public WaterTestVisibleProblemsHistoryViewController() : base(nameof(WaterTestChemicalHistoryViewController)) { }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            FlowLayout.EstimatedItemSize = new CoreGraphics.CGSize((nfloat)200f, (nfloat)100f);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            // The rows (month picker, the problems' card, one cell per test's problems) find
            // their cells by name.
            var source = new PolymorphicCollectionViewSource(CollectionView);
            CollectionView.Source = source;
            var set = this.CreateBindingSet<WaterTestVisibleProblemsHistoryViewController, WaterTestVisibleProblemsHistoryViewModel>();
            set.Bind(source).For(v => v.ItemsSource).To(vm => vm.ListItems);
            set.Bind(source).For(v => v.SelectionChangedCommand).To(vm => vm.ItemSelectedCommand);
            set.Apply();
        }
    }
}
