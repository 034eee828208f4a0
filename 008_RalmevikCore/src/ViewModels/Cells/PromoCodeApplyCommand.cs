using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Input;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The promo cell's apply command as the code field runs it when editing ends: the finished
    /// text becomes the code, and the code is applied. IsAvailable follows the cell's enabled flag;
    /// Errors tells why a code that breaks the cell's pattern can not be applied.
    /// </summary>
    public class PromoCodeApplyCommand : MvxNotifyPropertyChanged, ICommand
    {
        private readonly PromoCodeCellViewModel _cell;

        public PromoCodeApplyCommand(PromoCodeCellViewModel cell)
        {
            _cell = cell;
            _cell.PropertyChanged += OnCellPropertyChanged;
        }

        public event EventHandler CanExecuteChanged;

        public bool IsAvailable => _cell.ApplyButtonEnabled;

        public string Errors => string.IsNullOrEmpty(_cell.Code) || Regex.IsMatch(_cell.Code, PromoCodeCellViewModel.validationPattern)
            ? null
            : string.Format(Strings.PromocodeNotValid, _cell.Code);

        public bool CanExecute(object parameter) => Errors == null;

        public void Execute(object parameter)
        {
            if (parameter is string code)
                _cell.Code = code;
            if (CanExecute(parameter) && _cell.ApplyCodeCommand.CanExecute(null))
                _cell.ApplyCodeCommand.Execute(null);
        }

        private void OnCellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PromoCodeCellViewModel.ApplyButtonEnabled))
                RaisePropertyChanged(nameof(IsAvailable));
            if (e.PropertyName == nameof(PromoCodeCellViewModel.Code))
            {
                RaisePropertyChanged(nameof(Errors));
                CanExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
