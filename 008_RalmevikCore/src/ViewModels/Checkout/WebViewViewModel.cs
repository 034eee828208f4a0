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
        private Func<PayPalApiService.Order, Task>? _completionCallback;
        private readonly PayPalApiService _payPaldotService;

        public WebViewViewModel(IAggregatedServices services, PayPalApiService payPalApiService) : base(services)
        {
            _payPaldotService = payPalApiService;
        }

        public string ApprovalUrl { get => _approvalUrl; set => _approvalUrl = value; }
        public string OrderId { get => _orderId; set => _orderId = value; }
        public IMvxAsyncCommand CaptureOrderCommand { get; }

        public override void Prepare(WebViewNavigationParams parameters)
        {
            // Only the first entry is used as the approval URL; an empty list leaves it null, and
            // a null list throws here.
            _approvalUrl = parameters.Parameters.FirstOrDefault();
            _completionCallback = parameters.CompletionCallback;
        }

        //Returning from PayPal
        public async Task CheckPayPaLResult()
        {
            // The order is looked up by _orderId, which is set only through the OrderId setter,
            // never in Prepare.
            var order = await _payPaldotService.CaptureOrder(_orderId);
            // With no callback the fetched order is simply dropped.
            if (_completionCallback is not null)
            {
                await _completionCallback(order);
            }
        }
    }

    public class WebViewNavigationParams
    {
        List<string>? parameters;
        private Func<PayPalApiService.Order, Task>? completionCallback;

        /// <summary>
        /// The null-forgiving getter hands back null if Parameters was never assigned.
        /// </summary>
        public List<string> Parameters { get => parameters!; set => parameters = value; }
        public Func<PayPalApiService.Order, Task>? CompletionCallback { get => completionCallback; set => completionCallback = value; }
    }
}
