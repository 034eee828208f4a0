/*
 * Header row for the optional pickup person. Its button toggles whether a pickup person is shown,
 * swaps its own title between Add and Remove, and reports the new state to the owner through the
 * callback given at construction.
 */
using System;

using MvvmCross.Commands;

using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PickupPersonHeaderCellViewModel : BaseCellViewModel
    {
        private readonly Action<bool> _changePickupCallback;

        private IMvxCommand _changePickupCommand = null;
        private string _pickupPersonButtonTitle;

        public string Title => Strings.PickupPersonOptional;
        public string ChangeButtonTitle => Strings.Change;
        public bool ShowPickupPerson { get; private set; }

        /// <summary>
        /// Created on first read and then cached, so every binding gets the same command.
        /// </summary>
        public IMvxCommand ChangePickupCommand => _changePickupCommand ?? (_changePickupCommand = new MvxCommand(DoChangePickup));

        // The name the pickup-person header cell binds its button title by.
        public string AddButtonTitle => PickupPersonButtonTitle;

        public string PickupPersonButtonTitle
        {
            get { return _pickupPersonButtonTitle; }
            set { SetProperty(ref _pickupPersonButtonTitle, value); }
        }

        public PickupPersonHeaderCellViewModel(Action<bool> changePickupCallback, bool showPickupPerson)
        {
            _changePickupCallback = changePickupCallback;

            ShowPickupPerson = showPickupPerson;

            PickupPersonButtonTitle = showPickupPerson ? Strings.Remove : Strings.Add;
        }

        /// <summary>
        /// Flips the flag first so that both the title and the callback see the new state; the
        /// callback is invoked without a null check, so it must be supplied.
        /// </summary>
        private void DoChangePickup()
        {
            ShowPickupPerson = !ShowPickupPerson;
            PickupPersonButtonTitle = ShowPickupPerson ? Strings.Remove : Strings.Add;

            _changePickupCallback.Invoke(ShowPickupPerson);
        }
    }
}
