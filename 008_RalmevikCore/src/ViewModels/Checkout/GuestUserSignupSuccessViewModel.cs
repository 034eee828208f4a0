/*
 * Shows the success screen after a guest signs up, built as a list of cells: a close header,
 * reward text, a footer button, a card image, offer code labels, a description and a confirm
 * button. Prepare builds the cells into _items and creates the two commands, and ViewAppearing
 * then copies the cells into ListItems. Both the confirm button and the close cell complete the
 * close completion source with a placeholder object. ViewDestroy cancels that source if the view
 * goes away first.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Logging;
using DotNetABHApi.Extensions;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class GuestUserSignupSuccessViewModel : BaseListViewModel<string, string>
	{
		string _rewards;
		IMvxAsyncCommand _updateCommand;
		IMvxAsyncCommand _onClosedCommand;
        ButtonStyle __applyButtonStyle;
        string _description;
        /// <summary>
        /// Filled by Prepare; ViewAppearing reads it to rebuild ListItems.
        /// </summary>
        readonly List<ICellViewModel> _items = new List<ICellViewModel>();

        public GuestUserSignupSuccessViewModel(IAggregatedServices services) : base(services) { }

        /// <summary>
        /// Shows the cells Prepare laid out, in their order.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            // OfType keeps only BaseCellViewModel instances, so a cell that implements
            // ICellViewModel without deriving from BaseCellViewModel would not appear.
            ListItems = new ObservableCollection<BaseCellViewModel>(_items.OfType<BaseCellViewModel>());
        }

        public IMvxAsyncCommand UpdateCommand => _updateCommand;

        public IMvxAsyncCommand OnClosedCommand => _onClosedCommand;
        public ButtonStyle ApplyButtonStyle { get => __applyButtonStyle; set => SetProperty(ref __applyButtonStyle, value); }

        public string Description { get => _description; set => SetProperty(ref _description, value); }

        /// <summary>
        /// The sign-up went through: there is a success text to show.
        /// </summary>
        public bool IsSuccess => !string.IsNullOrEmpty(_description);
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _completionSource; set => _completionSource = value; }

        public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancels the source only while it is still pending, leaving any result already
			// delivered in place.
			if (_completionSource != null &&
				_completionSource.Task.Status != TaskStatus.RanToCompletion &&
				_completionSource.Task.Status != TaskStatus.Faulted &&
				_completionSource.Task.Status != TaskStatus.Canceled)
				_completionSource.TrySetCanceled();

			base.ViewDestroy(viewFinishing);
		}

		public override void Prepare(string parameter)
		{
			// One top margin shared by the confirm button and by the header, text, footer, image
			// and code-title cells.
			int topMargin =8;
			string offerHeaderLabelText = Strings.OfferDetailHeaderLabel;
			// Assigned to the field, not through the Description setter, so no change notification
			// is raised here; IsSuccess becomes true once this text is non-empty.
			_description = Strings.GuestUserSignUpSuccessViewModelDescriptionText;
			var codeLabelSsssStyle = "Create";
			var verificationCodeLabelSsssStyle = "Create";
			// The label text joins the auto-applied-offer text with the offer header text; the
			// label takes 60% of the width at a fixed height of 40.
			var codeLabelViewModel = new CodeLabelViewModel { TopMargin = 3,BottomMargin=45, HorizontalPadding=15,FixedHeight=true,HeightRequest=40,PercentageWidth=0.6f,CentreLabel=true,LabelCode= Strings.SignUpSuccessOfferAutoAppliedLabel + offerHeaderLabelText };
			var codeVerificationViewModel = new CodeVerificationLabelViewModel{ TopMargin = 43,PercentageWidth=0.7f,LabelCode= codeLabelSsssStyle, VerificationCodeLabel= verificationCodeLabelSsssStyle, HorizontalPadding=40 };
            var offerDescriptionLabelViewModel = new OfferDescriptionLabelViewModel { TopMargin = 5, BottomMargin = 5, HorizontalPadding = 15,Text= _description };
            var applyButtonViewModel = new ButtonViewModel { TopMargin = topMargin, BottomMargin = 10, HorizontalPadding = 15, Text = Strings.GuestUserSignUpSuccessViewModelConfirmText, SetAtTop=false,
                Style= ButtonStyle.Primary
            };
            // Completes the close source with a new object; when no source is set, the
            // null-coalescing falls back to an already completed task, so the await still
            // finishes.
            _updateCommand = new MvxAsyncCommand(async () =>
            {
                await (_completionSource?.TrySetResultAsync(new object()) ?? Task.CompletedTask);
            });

            // The confirm button and the footer cell share this one command.
            applyButtonViewModel.ButtonCommand = _updateCommand;
            // Does the same as the update command, so closing from the header and confirming give
            // the caller the same result.
            _onClosedCommand= new MvxAsyncCommand(async () =>
            {
                await (_completionSource?.TrySetResultAsync(new object()) ?? Task.CompletedTask);
            });
            // The order here is the display order, because ViewAppearing keeps the order of
            // _items.
            _items.AddRange(new ICellViewModel[]
			{
				new CloseCellViewModel
				{
					PageTitle = Strings.GuestUserSignUpSuccessViewModel,
					TopMargin = topMargin,
					BottomMargin = 40,
					HorizontalPadding = 0,
					OnClosedCommand = _onClosedCommand
				},
				new RewardTextLabelCellViewModel
				{
					TopMargin = topMargin,
					BottomMargin = 0,
					HorizontalPadding = 0,
					TextStyle = Strings.GuestUserSignUpSuccessViewModelTitleText
				},
				new FooterButtonCellViewModel
				{
					TopMargin = topMargin,
					BottomMargin = 0,
					HorizontalPadding = 0,
                    ButtonCommand = _updateCommand
                },
				new CardImageCellViewModel
				{
					TopMargin = topMargin,
					BottomMargin = 10,
					HorizontalPadding = 40,
						
				},
                new CenterTextLabelCellViewModel
                {
                    TopMargin = topMargin,
                    BottomMargin = 0,
                    HorizontalPadding = 0,
                    TextStyle = Strings.SignupSuccessOfferCode,
                    TextColor = "Black"
                },
              codeLabelViewModel   ,
                codeVerificationViewModel,
               offerDescriptionLabelViewModel,
               applyButtonViewModel
			});
        }
	}
}
