using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class NewPaymentMethodCellViewModel
{
    IMvxCommand _itemTappedCommand;

    /// <summary>The save-card choice the submit sends when the update button is hidden.</summary>
    public bool SaveCardChecked
    {
        get => saveChkBoxValue;
        set { saveChkBoxValue = value; RaisePropertyChanged(() => SaveCardChecked); }
    }

    /// <summary>A tap on the save-card checkbox flips SaveCardChecked.</summary>
    public IMvxCommand ItemTappedCommand => _itemTappedCommand ??= new MvxCommand(() => SaveCardChecked = !SaveCardChecked);
}
