/*
 * Shows a pool care tips screen made of a header, three image buttons for common visible problems,
 * a store locator prompt and five further tip cards. The constructor builds each problem and tip
 * as a UrlNavigationModel, and InitView turns them into cells after base initialization finishes.
 * Every problem button and tip card tap goes through TrackAndOpenWebView, which logs a click event
 * and then opens the page in-app with campaign parameters appended. The store locator cell
 * navigates to the store locator tab instead.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class SolveVisibleProblemsViewModel : BaseListViewModel
    {
        IMvxAsyncCommand _storeLocatorCommand;
        /// <summary>
        /// Created on first access and then cached, so later reads return the same command
        /// instance.
        /// </summary>
        IMvxAsyncCommand StoreLocatorCommand => _storeLocatorCommand ?? (_storeLocatorCommand = new MvxAsyncCommand(SwitchToStoreLocator));

        /// <summary>
        /// Filled once in the constructor. The list order is the order in which the image buttons
        /// appear.
        /// </summary>
        readonly List<VisibleProblem> _problems;
        readonly List<UrlNavigationModel> _tips;

        /// <summary>
        /// Pairs a navigation model with the image name shown on its button.
        /// </summary>
        class VisibleProblem
        {
            public UrlNavigationModel Model;
            public string ImageName { get; set; }
        }

        public SolveVisibleProblemsViewModel(IAggregatedServices services) : base(services)
        {
            // initialize the UI
            ViewTitle = Strings.Pool_Care_Tips;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;

            // load the visible problem set
            _problems = new List<VisibleProblem>();
            _problems.Add(new VisibleProblem
            {
                Model = new UrlNavigationModel(Strings.Algae, "http://www.poolstore.example/blog/pool-care/pool-algae/algae/", AnalyticsHelper.PoolCareTipsAlgaeEvent, "Pool_Care_Tips_Algae", "Algae"),
                ImageName = "img_algaebtn"
            });

            _problems.Add(new VisibleProblem
            {
                Model = new UrlNavigationModel(Strings.Cloudy_Water, "http://www.poolstore.example/blog/pool-care/pool-water-balance/how-to-fix-cloudy-water/", AnalyticsHelper.PoolCareTipsCloudyWaterEvent, "Pool_Care_Tips_Cloudy_Water", "Cloudy_Water"),
                ImageName = "img_cloudywaterbtn"
            });

            _problems.Add(new VisibleProblem
            {
                Model = new UrlNavigationModel(Strings.Scale_And_Stain, "http://www.poolstore.example/blog/dealing-with-scaling-and-staining/", AnalyticsHelper.PoolCareTipsScaleAndStainEvent, "Pool_Care_Tips_Scale_and_Stain", "Scale_and_Stain"),
                ImageName = "img_scalestainbtn"
            });

            // additional problem solving tips
            _tips = new List<UrlNavigationModel>();
            // Tips carry no image name of their own. InitView gives every tip card the same image
            // and chevron icon.
            _tips.Add(new UrlNavigationModel(Strings.Selecting_The_Right_Shock, "http://www.poolstore.example/blog/pool-care/pool-chemicals/choosing-the-right-pool-shock/", AnalyticsHelper.PoolCareTipsSelectingTheRightShockEvent, "Pool_Care_Tips_Selecting_the_Right_Shock", "Selecting_the_Right_Shock"));
            _tips.Add(new UrlNavigationModel(Strings.After_A_Rain_Storm, "http://www.poolstore.example/blog/cleaning-up-after-a-rain-storm/", AnalyticsHelper.PoolCareTipsAfterARainStormEvent, "Pool_Care_Tips_After_a_Rain_Storm", "After_a_Rain_Storm"));
            _tips.Add(new UrlNavigationModel(Strings.Hurricane_Preparedness, "http://www.poolstore.example/blog/7-tips-prepare-pool-hurricane/", AnalyticsHelper.PoolCareTipsHurricanePreparednessEvent, "Pool_Care_Tips_Hurricane_Preparedness", "Hurricane_Preparedness"));
            _tips.Add(new UrlNavigationModel(Strings.Freezing_Temperatures, "http://www.poolstore.example/blog/winter-freeze-a-how-to-when-responding-to-freezing-weather-conditions/", AnalyticsHelper.PoolCareTipsFreezingTemperaturesEvent, "Pool_Care_Tips_Freezing_Temperatures", "Freezing_Temperatures"));
            _tips.Add(new UrlNavigationModel(Strings.Hot_Tub_Care, "http://www.poolstore.example/blog/hot-tub-care/", AnalyticsHelper.PoolCareTipsHotTubCareEvent, "Pool_Care_Tips_Hot_Tub_Care", "Hot_Tub_Care"));
        }

        /// <summary>
        /// InitView runs only after the base initialization task has completed.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            InitView();
        }

        /// <summary>
        /// Builds a new cell list and replaces ListItems as a whole instead of changing the
        /// existing collection.
        /// </summary>
        protected void InitView()
        {
            // set up the ui
            var cells = new List<BaseCellViewModel>();

            // add the header
            cells.Add(new PlainTextCellViewModel(Strings.Common_Problem_Top_Description)
            {
                BackgroundColor = Colors.White,
                Alignment = TextAlignment.Center
            });

            // add common problems
            cells.AddRange(_problems.Select(p => 
            {
                // Each button gets its own command. Its lambda captures p, so a tap opens that
                // problem's page with that problem's analytics event and campaign values.
                return new ImageButtonCellViewModel(p.Model.Title, p.ImageName, new MvxAsyncCommand(() => TrackAndOpenWebView(p.Model.Url, p.Model.AnalyticsEvent, p.Model.CampaignName, p.Model.CampaignContent)))
                {
                    BackgroundColor = Colors.White
                };
            }));

            // store locator
            cells.Add(new MessageButtonCellViewModel(Strings.Store_Locator, Strings.Common_Problem_Bottom_Description, true, StoreLocatorCommand)
            {
                BackgroundColor = Colors.White
            });

            // additional tips
            cells.AddRange(_tips.Select(tip => 
            {
                // The callback captures tip, so each card opens its own page. The cards differ
                // only in title and target.
                return new IconCardCellViewModel(tip.Title, "img_pooloval", "ic_chevronright", ()=>TrackAndOpenWebView(tip.Url, tip.AnalyticsEvent, tip.CampaignName, tip.CampaignContent));
            }));

            // load all of the items
            ListItems = new ObservableCollection<BaseCellViewModel>(cells);
        }

        /// <summary>
        /// The event is tracked before the page is opened, so the click is already logged if
        /// building the Uri or opening the page throws. The third argument to the UTM helper is
        /// passed as an empty string. new Uri throws when the combined string is not a valid
        /// absolute URI.
        /// </summary>
        private Task TrackAndOpenWebView(string url, string analyticsEvent, string campaignName, string campaignContent)
        {
            // track
            TrackEvent("Click", analyticsEvent);

            // open
            return OpenUrlHelper.OpenUrlInAppAsync(new Uri(AnalyticsServiceBase.AppendUTMParameterToUrl(url, campaignName, string.Empty, campaignContent)));
        }

        /// <summary>
        /// Navigates forward to the store locator tab and does not close this screen.
        /// </summary>
        private Task SwitchToStoreLocator()
        {
            return NavigationService.Navigate<StoreLocatorTabViewModel>();
        }
    }
}
