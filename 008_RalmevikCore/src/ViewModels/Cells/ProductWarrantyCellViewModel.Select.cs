using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

/// <summary>Choosing a protection plan: a tap on the row selects it, or takes the selection back.</summary>
public partial class ProductWarrantyCellViewModel
{
    private IMvxCommand _selectCommand;

    public IMvxCommand SelectCommand => _selectCommand ??= new MvxCommand(() =>
    {
        IsSelected = !IsSelected;
        RaisePropertyChanged(nameof(IsSelected));
        RaisePropertyChanged(nameof(IsNothingSelected));
    });

    public bool IsNothingSelected => !IsSelected;
}
