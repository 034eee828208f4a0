// What StorePickupViewController calls.
using System;
using Ralmevik.Core.ViewModels.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    public partial class StorePickupViewController
    {
        /// <summary>The screen's view model, typed.</summary>
        private new StorePickupViewModel DataContext => ViewModel;

    }
}
