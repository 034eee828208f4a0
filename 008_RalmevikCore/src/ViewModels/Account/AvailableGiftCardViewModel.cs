/*
 * Loads the customer's gift cards each time the view appears and rebuilds the list rows from them.
 * ViewAppearing calls UpdateList, which awaits the customer client and wraps each card in a
 * CustomerGiftCardCellViewModel. It then either shows the buttons or, when no card came back,
 * hides them and adds a single message row instead.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.Core.ViewModels.Account
{
    public class AvailableGiftCardViewModel : BaseListViewModel
    {
        /// <summary>
        /// Customer client supplied by the constructor; its GetGiftCards result is the only source
        /// of the card rows.
        /// </summary>
        private readonly ICustomerClient Customer;

        public AvailableGiftCardViewModel(IAggregatedServices services, ICustomerClient customer) : base(services)
        {
            Customer = customer;
        }

        private bool _buttonsVisible;
        /// <summary>
        /// Bound by the view to show or hide the buttons; true only when the last load produced at
        /// least one card row.
        /// </summary>
        public bool ButtonsVisible
        {
            get => _buttonsVisible;
            set => SetProperty(ref _buttonsVisible, value);
        }

        /// <summary>
        /// The method is async void, so an exception from UpdateList is not returned to any caller;
        /// base.ViewAppearing runs before the list is rebuilt.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await UpdateList();
        }

        private async Task UpdateList()
        {
            var giftCards = await Customer.GetGiftCards();
            // CellViewModels is cleared before cards are appended, so earlier rows are dropped.
            CellViewModels.Clear();
            foreach (var giftCard in giftCards)
            {
                CellViewModels.Add(new CustomerGiftCardCellViewModel(giftCard));
            }
            // The check runs on the whole collection, which holds only rows from this load.
            if (!CellViewModels.Any())
            {
                // With zero cards the list still gets one row, a message cell with a top margin of
                // 50, so an empty result leaves one visible row.
                ButtonsVisible = false;
                GeneralMessageViewModel generalMessage = new GeneralMessageViewModel("לא נמצאו כרטיסי מתנה זמינים עבורך", topMargin: 50);
                CellViewModels.Add(generalMessage);
            }
            else
            {
                ButtonsVisible = true;
            }
        }
    }
}
