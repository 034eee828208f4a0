/*
 * Wraps one Category for a list cell, exposing its name as the title and an image source that is
 * chosen once in the constructor.
 */
using Flurl;
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CategoryCellViewModel : BaseCellViewModel
    {
        public readonly Category Category;

        string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        string _imageSource;
        public string ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }

        public CategoryCellViewModel(Category category)
        {
            Category = category;

            Title = Category.Name;

            // A category with a CAmplienceLink gets an image URL built by ImageUrl from the fixed
            // base address. Any other category gets the bundled no-category resource.
            ImageSource = Category.CAmplienceLink != null ? Category.ImageUrl("https://images.example/i/shop/") : "res:img_no_category";
        }
    }
}
