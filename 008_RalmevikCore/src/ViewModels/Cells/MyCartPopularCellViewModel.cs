using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells;

/// <summary>
/// Cell for one suggested product. Setting each of its properties raises a change
/// notification for the bound view.
/// </summary>
public class MyCartPopularCellViewModel : BaseCellViewModel
{
    string _productImage;
    string _productName;
    public string ProductImage
    {
        get => _productImage;
        set { _productImage = value; RaisePropertyChanged(() => ProductImage); }
    }

    public string ProductName
    {
        get => _productName;
        set { _productName = value; RaisePropertyChanged(() => ProductName); }
    }

    public MyCartPopularCellViewModel(string name, string image)
    {
        ProductImage = image;
        ProductName = name;
    }
}
