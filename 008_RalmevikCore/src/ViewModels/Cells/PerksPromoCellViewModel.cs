/*
 * Copies a loyalty campaign's title, description, end date and image into bindable properties for
 * a promotion cell. The values are passed through unchanged, so the end date appears in whatever
 * form the campaign holds it. campaigns must be non-null because the constructor reads it
 * directly.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksPromoCellViewModel : BaseCellViewModel
    {
        private string _headerTitle;
        private string _description;
        private string _dateExpiration;
        private string _imageUrl;
        public string HeaderTitle { get => _headerTitle; set => SetProperty(ref _headerTitle, value); }
        public string Description { get => _description; set => SetProperty(ref _description, value); }
        public string DateExpiration { get => _dateExpiration; set => SetProperty(ref _dateExpiration, value); }
        public string ImageUrl { get => _imageUrl; set => SetProperty(ref _imageUrl, value); }

        public PerksPromoCellViewModel(LoyaltyCampaignItem campaigns)
        {
            HeaderTitle = campaigns.Title;
            Description = campaigns.Description;
            DateExpiration = campaigns.EndDate;
            ImageUrl = campaigns.Image;
        }
    }
}
