/*
 * Runs the home tab: a table whose rows are drawn by the cells mapped to each row view model, a
 * video player inside a container view, and a warning banner that slides in and out at the top.
 * ApplyBindings passes the view model's banner interaction to the WarningBannerAnimation setter,
 * which subscribes ToggleWarningBanner. Each request then animates the banner's top constraint
 * between 0 and -50. The video is attached in ViewDidLoad and paused in ViewWillDisappear.
 * ViewWillAppear restores the navigation bar before the base appearance work runs.
 */
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Models.Api.Models.Actions;
using Ralmevik.Core.Models.Api.Models.Profile;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.iOS.AppTools;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views
{
    [Register("HomeTabViewController")]
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxTabPresentation(TabName = "Home",
                                   TabIconName = "ic_home_off",
                                   TabSelectedIconName = "ic_home_on")]
    public partial class HomeTabViewController : BaseExpansionListViewController<HomeTabViewModel>
    {
        /// <summary>
        /// Created in ViewDidLoad. ViewWillDisappear calls into it without a null check, so it must
        /// exist by the time the screen leaves.
        /// </summary>
        private VideoView _videoView;
        [Outlet]
        UIKit.UITableView HomeTableView { get; set; }
        
        [Outlet]
        UIKit.UIView VideoContainerView { get; set; }

        /// <summary>
        /// Top constraint of the banner. ToggleWarningBanner sets it to 0 to show the banner and to
        /// WARNING_BANNER_HIDDEN_CONSTANT to hide it.
        /// </summary>
        [Outlet]
        UIKit.NSLayoutConstraint WarningBannerTopConstraint { get; set; }

        [Outlet]
        UIKit.UIView WarningBannerView { get; set; }

        [Outlet]
        UIKit.UIButton WarningCloseButton { get; set; }

        [Outlet]
        UIKit.UILabel WarningLabel { get; set; }

        /// <summary>
        /// Constant for the banner's top constraint when hidden. The shown position is 0, so a
        /// hidden banner sits 50 points higher.
        /// </summary>
        private const int WARNING_BANNER_HIDDEN_CONSTANT = -50;

        protected override bool ShowsRalmevikLogoOnNavigationBar => true;
        public override bool ShouldSupportRefreshControl => true;

        /// <summary>
        /// Setter only. It detaches ToggleWarningBanner from the previous interaction before
        /// attaching it to the new one, so assigning again never leaves two subscriptions.
        /// Assigning null just detaches.
        /// </summary>
        public MvvmCross.ViewModels.IMvxInteraction<Core.Tools.Helpers.ToggleAnimation> WarningBannerAnimation
        {
            set
            {
                if (_warningBannerAnimation != null)
                    _warningBannerAnimation.Requested -= ToggleWarningBanner;

                _warningBannerAnimation = value;

                if (_warningBannerAnimation != null)
                    _warningBannerAnimation.Requested += ToggleWarningBanner;
            }
        }
        
        /// <summary>
        /// Kept so the setter can unsubscribe from the interaction it replaces.
        /// </summary>
        private MvvmCross.ViewModels.IMvxInteraction<Core.Tools.Helpers.ToggleAnimation> _warningBannerAnimation;

        public override UITableView TableView => HomeTableView;

        /// <summary>
        /// Pairs each row view model type the home list can contain with the cell class that
        /// renders it.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<AdviceCellViewModel, AdviceCell>();
                yield return new CellMapping<OfflineMessageCellViewModel, OfflineMessageCell>();
                yield return new CellMapping<AnnouncementCellViewModel, AnnouncementCell>();
                yield return new CellMapping<OneActionCellViewModel, OneActionCell>();
                yield return new CellMapping<TwoActionCellViewModel, TwoActionCell>();
                yield return new CellMapping<SwitchPoolProfileOptionsCellViewModel, SwitchPoolProfileOptionCell>();
                yield return new CellMapping<PoolAndSpaManagerSingleChemicalCellViewModel, PoolAndSpaChemicalManagerCell>();
                yield return new CellMapping<CorrectBalanceLabelCellViewModel, CorrectBalanceLabelCell>();
                yield return new CellMapping<CorrectBalanceTabsCellViewModel, CorrectBalanceTabsCell>();
                yield return new CellMapping<CorrectBalanceHowToCellViewModel, CorrectBalanceHowToCell>();
                yield return new CellMapping<CaptionedHeaderCellViewModel, CaptionedHeaderCell>();
                yield return new CellMapping<SectionedPoolProfileCellViewModel, SectionedPoolProfileCell>();
                yield return new CellMapping<PreWorkoutHeaderCellViewModel, PreWorkoutHeaderCell>();
                yield return new CellMapping<PostWorkoutHeaderCellViewModel, PostWorkoutHeaderCell>();
                yield return new CellMapping<HowToPostWorkoutCellViewModel, HowToPostWorkoutCell>();
                yield return new CellMapping<WorkoutHeaderCellViewModel, WorkoutHeaderCell>();
                yield return new CellMapping<ApplyStepCellViewModel, ApplyStepCell>();
                yield return new CellMapping<ProductAndRatioCellViewModel, ProductAndRatioCell>();
                yield return new CellMapping<ChemicalCellViewModel, SpinLiteChemicalListCell>();
                yield return new CellMapping<WaterTestRangeCellViewModel, WaterTestRangeCell>();
                yield return new CellMapping<PreWorkoutCellViewModel, PreWorkoutCell>();
                yield return new CellMapping<WorkoutCellViewModel, WorkoutCell>();
                yield return new CellMapping<WaterTestingRecommendationCellViewModel, WaterTestingRecommendationCell>();
                yield return new CellMapping<DownloadVirtualColorMatchingGuideCellViewModel, DownloadVirtualColorMatchingGuideCell>();
                yield return new CellMapping<TabPromptCellViewModel, TabPromptCell>();
                yield return new CellMapping<SortByArrowCellViewModel, SortByArrowCell>();
                // These two pairs come from other namespaces, so they are written with full type
                // names.
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.HomeNoWaterTestHistoryCellViewModel, Ralmevik.iOS.Home.HomeNoWaterTestTableViewCell>();
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.HomeWelcomeHeaderCellViewModel, Ralmevik.iOS.Home.WelcomeHeaderTableViewCell>();
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Registers the WorkoutHomeSectionHeader nib under its type name before the table asks
            // for any section header.
            HomeTableView.RegisterNibForHeaderFooterViewReuse(nameof(WorkoutHomeSectionHeader));

            _videoView = new VideoView();
            _videoView.SetContainingView(VideoContainerView);
            // Attaches the player to the first video, index 0, and starts playback on its own.
            _videoView.SetContainerIndex(videoIndex: 0, shouldAutoPlay: true);
            // The carousel is shown only when no User is set.
            CarouselView.Hidden = User != null;
        }

        public override void ViewWillAppear(bool animated)
        {
            // fix the case when user comes back from an hyperlink whose target view renders the landscape mode.
            // make sure the navigation bar is visible, calling RefreshNavigationBarVisibility function
            // in BaseViewController ViewDidLayoutSubviews doesn't fix this issue so make sure to call it here
            DeviceRotationObserver.RefreshNavigationBarVisibility(this);
            
            base.ViewWillAppear(animated);
        }

        public override void ViewWillDisappear(bool animated)
        {
            // Pauses playback so the video stops when another screen covers this tab.
            _videoView.PausePlayer();
            base.ViewWillDisappear(animated);
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Runs after the base bindings, once ViewModel is available. The setter subscribes
            // ToggleWarningBanner to the view model's interaction.
            WarningBannerAnimation = ViewModel.WarningBannerAnimation;
        }

        /// <summary>
        /// Shows or hides the banner as the request's Toggled flag says. Delay is read in
        /// milliseconds and Callback runs only when showing. For example, Toggled true with Delay
        /// 300 moves the constraint to 0 with a 0.3 s delay on the inner layout pass.
        /// </summary>
        private void ToggleWarningBanner(object sender, MvvmCross.Base.MvxValueEventArgs<Core.Tools.Helpers.ToggleAnimation> args)
        {
            var show = args.Value.Toggled;

            // Milliseconds to seconds: 250 becomes 0.25.
            var delay = args.Value.Delay * 0.001f;
            var targetHeight = show ? 0 : WARNING_BANNER_HIDDEN_CONSTANT;

            var animations = new System.Action(() =>
            {
                // Sets the constraint inside the block. The nested LayoutIfNeeded animation then
                // carries the change into the view frames.
                WarningBannerTopConstraint.Constant = targetHeight;
                UIView.AnimateNotify(0.2, delay, UIViewAnimationOptions.BeginFromCurrentState, () => View.LayoutIfNeeded(), null);
            });

            // A show request that carries a callback gets a 0.4 s outer animation with no delay of
            // its own. The callback fires from its completion block.
            if (show && args.Value.Callback is not null)
            {
                var callback = new System.Action(() => args.Value.Callback());
                // The completion's finished flag is ignored, so the callback runs however the
                // animation ended.
                UIView.AnimateNotify(0.4, 0.0, UIViewAnimationOptions.TransitionNone, animations, _ => callback?.Invoke());
            }
            else
            {
                // Hide requests, and show requests without a callback, pass the delay to the outer
                // animation as well.
                UIView.Animate(0.4, delay, UIViewAnimationOptions.TransitionNone, animations, null);
            }
        }

        /// <summary>
        /// Disposes each designer outlet and clears its property. The null checks make a second
        /// call do nothing.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (HomeTableView != null)
            {
                HomeTableView.Dispose();
                HomeTableView = null;
            }

            if (VideoContainerView != null)
            {
                VideoContainerView.Dispose();
                VideoContainerView = null;
            }

            if (WarningBannerTopConstraint != null)
            {
                WarningBannerTopConstraint.Dispose();
                WarningBannerTopConstraint = null;
            }

            if (WarningBannerView != null)
            {
                WarningBannerView.Dispose();
                WarningBannerView = null;
            }

            if (WarningCloseButton != null)
            {
                WarningCloseButton.Dispose();
                WarningCloseButton = null;
            }

            if (WarningLabel != null)
            {
                WarningLabel.Dispose();
                WarningLabel = null;
            }
        }
    }
}
