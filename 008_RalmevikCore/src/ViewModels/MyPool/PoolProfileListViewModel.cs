/*
 * Shows the logged-in user's pool profiles under a "Your Pools" header, each as a cell that opens
 * the profile, with the default profile moved to the top. On each appearance it fetches the
 * profile list and the default profile, marks the default by comparing ids, and replaces ListItems
 * with the new list.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.Cells;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.DTO;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Responses;
using MvvmCross.Commands;
using System;
using Cie.Common.Mobile;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class PoolProfileListViewModel : BaseListViewModel
    {
        public override bool HandleSelection => true;

        public PoolProfileListViewModel(IAggregatedServices aggregatesServices)
            : base(aggregatesServices)
        {
            ViewTitle = Strings.Pool_Profiles;
            TableBackgroundColor = Constants.Colors.Clear;
        }

        public async override void ViewAppearing()
        {
            base.ViewAppearing();
            await InitViewAsync();
        }
        protected async Task InitViewAsync()
        {
            var items = new List<BaseCellViewModel>();
            var poolProfiles = new List<PoolProfile>();

            await GetFromApi(async () =>
            {
                poolProfiles = await PoolProfileService.GetPoolProfileListAsync();

                // The header is always at index 0, which the insert below depends on.
                items.Add(new TextHeaderCellViewModel(Strings.Your_Pools, 18, null, TextAlignment.LeftAndCenterVertical, TextStyleEnum.Semibold));
                var defaultProfile = await HomeService.GetDefaultPoolProfileAsync();

                foreach (var poolProfile in poolProfiles)
                {
                    var poolProfileListCellViewModel = new PoolProfileListCellViewModel(poolProfile, NavigationService);

                    if (defaultProfile is not null)
                    {
                        // Ids are compared case-insensitively; with no default profile, no cell is
                        // marked as default.
                        poolProfileListCellViewModel.IsDefault = defaultProfile.Id.Equals(poolProfile.Id, StringComparison.InvariantCultureIgnoreCase);
                    }

                    if (poolProfileListCellViewModel.IsDefault)
                    {
                        // The default goes right under the header, e.g. profiles A, B (default), C
                        // give header, B, A, C; if several match, the later one ends up on top.
                        items.Insert(1, poolProfileListCellViewModel);
                    }
                    else
                    {
                        items.Add(poolProfileListCellViewModel);
                    }
                }

                ListItems = new ObservableCollection<BaseCellViewModel>(items);
            });
        }
    }
}
