/*
 * Backs the bottom sheet that explains how perks work; its only override, ViewAppearing, just
 * hands off to the base sheet behaviour.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Account
{
    public class HowPerksWorkViewModel : BaseBottomSheetDialogViewModel
    {
        private readonly IAggregatedServices _aggredatedServices;

        public override async void ViewAppearing()
        {
            base.ViewAppearing();
        }
        
    }
}
