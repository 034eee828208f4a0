namespace Ralmevik.Core.ViewModels.Cells;

public partial class NewPaymentMethodCellViewModel
{
    /// <summary>An edit of the card number or security code clears the error shown.</summary>
    private void EditChanged() => HideUIErrorIfExist();

    /// <summary>No field is in error at index 0.</summary>
    private void HideUIErrorIfExist()
    {
        if (_errorIndex != 0)
            ErrorIndex = 0;
    }

    /// <summary>Tells the view which field of the cell failed (ErrorIndex).</summary>
    private void OnHaveUIError(BaseCellViewModel cell) => cell.RaisePropertyChanged(nameof(ErrorIndex));
}
