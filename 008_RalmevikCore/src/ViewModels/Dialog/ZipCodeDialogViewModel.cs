/*
 * Holds the state of a ZIP code dialog: the entered Value and an ErrorMessage, both raising change
 * notifications, plus update and closed commands built on first use. TextChanged forwards text
 * changes to whatever handler is stored in the public textChangedHandler field.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Dialog
{
	public partial class ZipCodeDialogViewModel : BaseDialogViewModel
	{
		public delegate void TextChangedHandler(ZipCodeDialogViewModel zipDialogViewModel, EventArgs e);
		private CartProductCellViewModel _product;

		readonly IAnalyticsService _analyticsService;
		private IMvxAsyncCommand _updateCommand;
		public IMvxAsyncCommand UpdateCommand => _updateCommand ?? (_updateCommand = new MvxAsyncCommand(OnUpdate));

		private IMvxAsyncCommand _onClosedCommand;
		public IMvxAsyncCommand OnClosedCommand =>
		   _onClosedCommand ?? (_onClosedCommand =
			   new MvxAsyncCommand(OnClosed));

		private readonly Func<string, Task> _updateZipCodeCallback;

		private string _errorMessage;
		public string ErrorMessage { get => _errorMessage; set { SetProperty(ref _errorMessage, value); } }

		public TextChangedHandler textChangedHandler;
		public EventArgs e;
		public virtual void TextChanged()
		{
			// Does nothing when no handler is set. The event args passed are the public field e,
			// which stays null unless something assigns it.
			textChangedHandler?.Invoke(this, e);
		}

		private string _value;
		public string Value { get => _value; set { SetProperty(ref _value, value); } }
		Regex ZipRegex;
	}
}
