/*
 * Hosts a PayPal approval page in a web view. Prepare unpacks a positional list of URLs and an
 * optional completion callback from WebViewNavigationParams. When the view reports the success
 * page, WebViewSuccessCommand captures the order through PayPalApiService and passes the result to
 * the callback, then closes. The failure command only closes, and the login-error command shows an
 * alert. Prepare must run before the success command, because it supplies the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using Flurl.Http;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class WebViewViewModel : BaseListViewModel<WebViewNavigationParams>
    {
        private string? _approvalUrl;
        string? _orderId;
        /// <summary>
        /// Set only in Prepare and may remain null; if it is null, the captured order is not passed
        /// on.
        /// </summary>
        private Func<PayPalApiService.Order, Task>? _completionCallback;
        private readonly PayPalApiService _payPaldotService;

        public WebViewViewModel(IAggregatedServices services, PayPalApiService payPalApiService) : base(services)
        {
            _payPaldotService = payPalApiService;
        }

        public string ApprovalUrl { get => _approvalUrl; set => _approvalUrl = value; }
        public string OrderId { get => _orderId; set => _orderId = value; }
        public IMvxAsyncCommand CaptureOrderCommand { get; }

        /// <summary>
        /// The page the approval flow ends on when the shopper approves (the second parameter) or
        /// cancels (the third); the web view stops at either and hands over to the commands below.
        /// </summary>
        public string SuccessUrl { get; private set; } = string.Empty;
        public string FailureUrl { get; private set; } = string.Empty;

        private IMvxAsyncCommand _webViewSuccessCommand;
        /// <summary>
        /// Created lazily on first read. Capture and callback are awaited before Close, so the
        /// callback finishes before this screen closes.
        /// </summary>
        public IMvxAsyncCommand WebViewSuccessCommand => _webViewSuccessCommand ??= new MvxAsyncCommand(async () =>
        {
            await GetFromApi(CheckPayPaLResult);
            await NavigationService.Close(this);
        });

        private IMvxAsyncCommand _webViewFailedCommand;
        public IMvxAsyncCommand WebViewFailedCommand => _webViewFailedCommand ??= new MvxAsyncCommand(() => NavigationService.Close(this));

        private IMvxAsyncCommand _payPalLoginErrorCommand;
        public IMvxAsyncCommand PayPalLoginErrorCommand => _payPalLoginErrorCommand ??= new MvxAsyncCommand(() => UserDialogs.AlertAsync(Tools.Strings.Something_Went_Wrong, Tools.Strings.Oops_Client));

        private IMvxCommand _webViewLoginFinishedCommand;
        /// <summary>
        /// Clears the busy flag once the view reports that the page has finished loading.
        /// </summary>
        public IMvxCommand WebViewLoginFinishedCommand => _webViewLoginFinishedCommand ??= new MvxCommand(() => IsBusy = false);

        public override void Prepare(WebViewNavigationParams parameters)
        {
            // Parameters is read by position: 0 is the approval URL, 1 is the success URL and 2 is
            // the failure URL. For a two-item list such as [approval, success],
            // ElementAtOrDefault(2) returns null, so FailureUrl becomes string.Empty. The list
            // itself must not be null, or the LINQ calls throw.
            _approvalUrl = parameters.Parameters.FirstOrDefault();
            SuccessUrl = parameters.Parameters.ElementAtOrDefault(1) ?? string.Empty;
            FailureUrl = parameters.Parameters.ElementAtOrDefault(2) ?? string.Empty;
            _completionCallback = parameters.CompletionCallback;
        }

        //Returning from PayPal
        public async Task CheckPayPaLResult()
        {
            // Captures the order using whatever _orderId holds at this moment, which is set
            // through the OrderId property.
            var order = await _payPaldotService.CaptureOrder(_orderId);
            if (_completionCallback is not null)
            {
                await _completionCallback(order);
            }
        }
    }

    /// <summary>
    /// Navigation payload for WebViewViewModel: the positional URL list that Prepare reads, and the
    /// optional callback for the captured order.
    /// </summary>
    public class WebViewNavigationParams
    {
        List<string>? parameters;
        private Func<PayPalApiService.Order, Task>? completionCallback;

        /// <summary>
        /// The getter uses the null-forgiving operator, so reading Parameters before it is set
        /// returns null despite its non-nullable type.
        /// </summary>
        public List<string> Parameters { get => parameters!; set => parameters = value; }
        public Func<PayPalApiService.Order, Task>? CompletionCallback { get => completionCallback; set => completionCallback = value; }
    }
}
