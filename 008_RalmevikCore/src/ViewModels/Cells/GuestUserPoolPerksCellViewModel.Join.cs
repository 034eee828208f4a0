using System.Threading.Tasks;
using MvvmCross;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Requests;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Joining the rewards programme from the order confirmation: the guest registers with the
    /// order's name, email and phone and the password typed in this cell.
    /// </summary>
    public partial class GuestUserPoolPerksCellViewModel
    {
        ILogger Logger => Mvx.IoCProvider.Resolve<ILogger>();

        async Task TryJoinPool()
        {
            var order = _checkoutOrderConfirmationViewModel.Order;
            IsEnabledJoinFreeButton = false;
            try
            {
                await Mvx.IoCProvider.Resolve<IAuthenticationService>().RegisterAsync(new RegistrationRequest
                {
                    FirstName = order?.BillingAddress?.FirstName,
                    LastName = order?.BillingAddress?.LastName,
                    Email = order?.CustomerInfo?.Email,
                    PhoneNumber = order?.BillingAddress?.Phone,
                    Password = PasswordText,
                    PasswordConfirmation = PasswordText
                });
            }
            finally
            {
                IsEnabledJoinFreeButton = true;
            }
        }
    }
}
