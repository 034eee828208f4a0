/*
 * Supplies the contact block used when reviewing an order. It shows a heading (Contact for
 * shipping, PickupPerson otherwise), the person's name, phone and email, and an Edit or Add button
 * whose command comes from the owning screen. A null contact hides the details, labels the button
 * Add and makes IsValid return false. SetHasRoundBottom is called separately to round the row's
 * bottom.
 */
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReviewPickupPersonCellViewModel : BaseCellViewModel
    {
        #region Properties
        private string _pickupPersonTitle;
        public string PickupPersonTitle
        {
            get { return _pickupPersonTitle; }
            set { SetProperty(ref _pickupPersonTitle, value); }
        }

        private string _editButtonTitle;
        public string EditButtonTitle
        {
            get { return _editButtonTitle; }
            set { SetProperty(ref _editButtonTitle, value); }
        }
        public bool HideEditButton { get; set; }
        public Contact PickupPerson { get; private set; }

        private string _pickupPersonNameLabel;
        public string PickupPersonNameLabel
        {
            get { return _pickupPersonNameLabel; }
            set { SetProperty(ref _pickupPersonNameLabel, value); }
        }

        private string _pickupPersonPhoneLabel;
        public string PickupPersonPhoneLabel
        {
            get { return _pickupPersonPhoneLabel; }
            set { SetProperty(ref _pickupPersonPhoneLabel, value); }
        }


        private string _pickupPersonEmailLabel;
        public string PickupPersonEmailLabel
        {
            get { return _pickupPersonEmailLabel; }
            set { SetProperty(ref _pickupPersonEmailLabel, value); }
        }

        private int _roundBottom;
        public int RoundBottom
        {
            get { return _roundBottom; }
            set { SetProperty(ref _roundBottom, value); }
        }

        public IMvxAsyncCommand ChangePickupPersonCommand { get; set; }

        private bool _showContact;
        public bool ShowContact
        {
            get { return _showContact; }
            set { SetProperty(ref _showContact, value); }
        }


        #endregion

        #region Constructor


        public ReviewPickupPersonCellViewModel(Contact pickupPerson, bool showEditButton, IMvxAsyncCommand changePickupPersonAsync, bool isShippingContact)
        {
            PickupPersonTitle = isShippingContact ? Strings.Contact : Strings.PickupPerson;

            // With a null contact, the three label properties stay null and ShowContact is false.
            var hasPickup = pickupPerson != null;

            EditButtonTitle = hasPickup ? Strings.Edit : Strings.Add;

            ShowContact = hasPickup;
            PickupPerson = pickupPerson;
            if (hasPickup)
            {
                PickupPersonNameLabel = pickupPerson.Name;
                PickupPersonPhoneLabel = pickupPerson.Phone;
                PickupPersonEmailLabel = pickupPerson.Email;

            }
            HideEditButton = showEditButton;
            // Stored as passed; the row only exposes it for binding and does not run it itself.
            ChangePickupPersonCommand = changePickupPersonAsync;
        }

        public void SetHasRoundBottom()
        {
            // Sets a fixed value of 10. RoundBottom stays 0 until this is called.
            RoundBottom = 10;
        }

        /// <summary>
        /// Valid only when a contact was supplied at construction, since PickupPerson has no public
        /// setter.
        /// </summary>
        public bool IsValid() => PickupPerson != null;

        #endregion

    }
}
