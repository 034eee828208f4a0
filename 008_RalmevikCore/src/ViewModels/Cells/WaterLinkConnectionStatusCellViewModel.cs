/*
 * Shows whether the WaterLink connection is up, with a retry button when it is not. The
 * constructor stores the caller's retry delegate, then applies the starting state through
 * SetIsConnected. Callers can call SetIsConnected again later to switch text, colour and button
 * visibility together. Pressing retry only runs the stored delegate; the status changes only when
 * SetIsConnected is called again.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterLinkConnectionStatusCellViewModel : BaseCellViewModel
    {
        private string _statusText;
        public string StatusText
        {
            get => _statusText;
            set => SetProperty(ref _statusText, value);
        }

        /// <summary>
        /// Starts hidden; the constructor's SetIsConnected call sets it before the cell is shown.
        /// </summary>
        private bool _isRetryHidden = true;
        public bool IsRetryHidden
        {
            get => _isRetryHidden;
            set => SetProperty(ref _isRetryHidden, value);
        }

        private Color _statusColor;
        public Color StatusColor
        {
            get => _statusColor;
            set => SetProperty(ref _statusColor, value);
        }
        
        
        /// <summary>
        /// Assigned only in the constructor and invoked as-is, so a null delegate makes a retry
        /// press throw NullReferenceException.
        /// </summary>
        public Func<Task> _retryWaterLinkConnection { get; private set; }
        
        private IMvxAsyncCommand _retryButtonCommand;
        /// <summary>
        /// Created on first read and reused afterwards.
        /// </summary>
        public IMvxAsyncCommand RetryButtonCommand => _retryButtonCommand ?? (_retryButtonCommand = new MvxAsyncCommand(OnRetryButtonClicked));

        public WaterLinkConnectionStatusCellViewModel(bool connected, Func<Task> retryWaterLinkConnection)
        {
            _retryWaterLinkConnection = retryWaterLinkConnection;
            SetIsConnected(connected);
        }

        /// <summary>
        /// Hands back the delegate's task rather than awaiting it here, so MvxAsyncCommand awaits
        /// the retry itself.
        /// </summary>
        private Task OnRetryButtonClicked()
        {
            return _retryWaterLinkConnection.Invoke();
        }

        /// <summary>
        /// Sets text, visibility and colour in one place so the three bound properties always
        /// describe the same state.
        /// </summary>
        public void SetIsConnected(bool isConnected)
        {
            if (isConnected)
            {
                StatusText = Strings.AccuBlueConnected;
                IsRetryHidden = true;
                StatusColor = Colors.WaterLinkConnected;
            }
            else
            {
                StatusText = Strings.AccuBlueNotConnected;
                IsRetryHidden = false;
                StatusColor = Colors.WaterLinkNotConnected;
            }
        }
        
    }
}
