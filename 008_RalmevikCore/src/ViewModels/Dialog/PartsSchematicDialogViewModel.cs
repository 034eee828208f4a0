/*
 * Dialog showing the first image of a product, which is passed in as a one-item tuple. The update
 * and dismiss commands close it with no result, while OnClosedCommand closes it and hands true to
 * an opener awaiting a bool. If the view is destroyed while that wait is still pending,
 * ViewDestroy completes it with null so the opener resumes.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Dialog
{
    public class PartsSchematicDialogViewModel : BaseListViewModel<Tuple<Product>>, IMvxViewModelResult<bool>
    {
        public PartsSchematicDialogViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }

        private IMvxAsyncCommand _updateCommand;
        public IMvxAsyncCommand UpdateCommand => _updateCommand ?? (_updateCommand = new MvxAsyncCommand(async () =>
        {
            await NavigationService.Close(this);
        }));

        private IMvxAsyncCommand _onDismissCommand;
        public IMvxAsyncCommand OnDismissCommand => _onDismissCommand ?? (_onDismissCommand = new MvxAsyncCommand(async () =>
        {
            await NavigationService.Close(this);
        }));


        private IMvxAsyncCommand _onClosedCommand;
        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand ?? (_onClosedCommand = new MvxAsyncCommand(async () =>
        {
            // The value true reaches the opener because the class implements
            // IMvxViewModelResult<bool>.
            await NavigationService.Close(this, true);
        }));

        private ButtonStyle _applyButtonStyle;
        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set => SetProperty(ref _applyButtonStyle, value);
        }


        private ButtonStyle _applyPButtonStyle;
        public ButtonStyle ApplyPButtonStyle
        {
            get => _applyPButtonStyle;
            set => SetProperty(ref _applyPButtonStyle, value);
        }
        
     
        public override void Prepare(Tuple<Product> parameter)
        {
            // Takes the link of the first image in the first image group. A null tuple, product,
            // group list or image list gives null, and so does an empty list at either level.
            ProductImage = parameter?.Item1?.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link;
        }
      

        private string _productImage;
        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        /// <summary>
        /// Set by the MvvmCross navigation service when the dialog is opened for a result. Its task
        /// is what the opener awaits.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            if (viewFinishing && CloseCompletionSource is not null && !CloseCompletionSource.Task.IsCompleted)
                CloseCompletionSource?.TrySetResult(null);
        }
    }
}
