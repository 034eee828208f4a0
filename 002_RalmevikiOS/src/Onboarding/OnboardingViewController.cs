/*
 * Full-screen onboarding carousel whose pages are home cells in the MyCollectionView outlet, with
 * a page control and a next button. The swipe list base handles the collection. This class binds
 * the page count, current page, page-control visibility, and the button's title and command. Setup
 * is an empty hook for subclasses; it runs after the bindings, because base.ViewDidLoad applies
 * them first.
 */
using System.Collections.Generic;
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using static Ralmevik.iOS.Constants.Character;

namespace Ralmevik.iOS.Onboarding;

[MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
[Register("OnboardingViewController")]
public class OnboardingViewController : BaseSwipeListViewController<OnboardingViewModel>
{
	public override UICollectionView CollectionView => MyCollectionView;

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CollectionCellMapping<Views.Cells.OnboardingHomeCollectionViewCell, Core.ViewModels.Cells.OnboardingHomeCellViewModel>()
    };

    protected virtual void Setup() { }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<OnboardingViewController, OnboardingViewModel>();

        // The page control follows the view model's CurrentIndex, and NextButton runs NextButtonCommand (which closes the modal on the last page).
        set.Bind(MyPageControl).For(v => v.Pages).To(v => v.ListItems.Count);
        set.Bind(MyPageControl).For(v => v.CurrentPage).To(v => v.CurrentIndex);
        // Visible and Title are string target names, matched to the control when the binding is
        // applied.
        set.Bind(MyPageControl).For("Visible").To(v => v.IsPagingVisible);
        set.Bind(NextButton).For("Title").To(v => v.NextButtonText);
        set.Bind(NextButton).To(v => v.NextButtonCommand);

        set.Apply();
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        
        Setup();
    }

	[Outlet]
	private UICollectionView MyCollectionView { set; get; }

	[Outlet]
	private UIPageControl MyPageControl { set; get; }

	[Outlet]
	private RoundedCornerButton NextButton { set; get; }

	private void ReleaseDesignerOutlets ()
	{
	}
}
