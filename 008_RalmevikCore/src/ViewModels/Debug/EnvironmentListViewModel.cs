/*
 * Lists three fixed environment names as selectable rows and marks the one that matches the
 * environment in the app config. Selecting a row stores its title as the environment setting, logs
 * out a logged-in user, then exits the app. Any exception along that path is shown in an alert.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.SAL;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Debug
{
    public class EnvironmentListViewModel: BaseListViewModel
    {
        public EnvironmentListViewModel(IAggregatedServices aggregatesServices) : base (aggregatesServices)
        {
            ViewTitle = Strings.Environments;
        }

        public override Task Initialize()
        {
            List<BaseCellViewModel> items = new List<BaseCellViewModel>();

            var currentEnvironment = AppConfig.Environment.EnvironmentName;

            // A row is marked selected only when its title equals the current environment name
            // exactly; a name matching none of the three leaves every row unselected.
            items.Add(new SelectedPlainTextCellViewModel("DevEnvironment", currentEnvironment == "DevEnvironment"));
            items.Add(new SelectedPlainTextCellViewModel("QAEnvironment", currentEnvironment == "QAEnvironment"));
            items.Add(new SelectedPlainTextCellViewModel("BetaEnvironment", currentEnvironment == "BetaEnvironment"));

            ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(items);

            return base.Initialize();
        }

        protected override async Task DoSelectItemAsync(BaseCellViewModel item)
        {
            if (item is SelectedPlainTextCellViewModel cell)
            {
                try
                {
                    // The row title is used directly as the stored environment value, so these
                    // three literals must match what the settings and config expect.
                    Settings.Environment = cell.Title;
                    if (SessionProvider.IsUserLoggedIn)
                    {
                        // Logout runs only when a session exists, so a guest switch goes straight
                        // to exiting the app.
                        await AuthenticationService.LogoutAsync();
                    }

                    PlatformService.ExitApp();
                }
                catch (Exception e)
                {
                    // An exception from the settings write, the logout or the exit is shown as an
                    // alert instead of propagating.
                    var config = await CreateAlertConfig(e);
                    await UserDialogs.AlertAsync(config);
                }
            }
        }
    }
}
