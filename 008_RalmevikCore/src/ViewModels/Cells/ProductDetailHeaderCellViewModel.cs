/*
 * Prepares the header of a product page: a name with the brand in front, a SKU line, a pager of at
 * most five images, and an optional review summary. The constructor fills Options, the image
 * cells, from the first image group, or with one placeholder when no group is available. Review
 * fields are set only when a bottomline is passed; otherwise they keep their defaults (hidden,
 * score 0).
 */
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Yotpo;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class ProductDetailHeaderCellViewModel : BaseCollectionCellViewModel<ImageCollectionViewCellViewModel>
    {
		/// <summary>
		/// Upper bound on the number of images placed in the pager.
		/// </summary>
		private const int MAX_IMAGE_COUNT = 5;

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private string _sku;
        public string Sku
        {
            get => _sku;
            set => SetProperty(ref _sku, value);
        }

        private bool _isPagingVisible;
        public bool IsPagingVisible
        {
            get => _isPagingVisible;
            set => SetProperty(ref _isPagingVisible, value);
        }

        private bool _isReviewsLabelVisible;
        public bool IsReviewsLabelVisible
        {
            get => _isReviewsLabelVisible;
            set => SetProperty(ref _isReviewsLabelVisible, value);
        }

        private bool _areReviewStarsVisible;
        public bool AreReviewStarsVisible
        {
            get => _areReviewStarsVisible;
            set => SetProperty(ref _areReviewStarsVisible, value);
        }

        private double _averageReviewScore;
        public double AverageReviewScore
        {
            get => _averageReviewScore;
            set => SetProperty(ref _averageReviewScore, value);
        }

        private string _numberOfStarsText;
        public string NumberOfStarsText
        {
            get => _numberOfStarsText;
            set => SetProperty(ref _numberOfStarsText, value);
        }

        public IMvxAsyncCommand OpenReviewsCommand { get; set; }

        public ProductDetailHeaderCellViewModel(Product p, IMvxAsyncCommand openReviewsCommand, Bottomline bottomline = null)
        {
            Name = string.IsNullOrEmpty(p.Brand) ? p.Name : p.Brand + " - " + p.Name;
            Sku = Strings.Sku + ": " + p.Id;

            var group = p.ImageGroups?.FirstOrDefault();
            // Caps the image count at MAX_IMAGE_COUNT: 8 images give 5 and 3 give 3. When there
            // are no groups or the first group is null, the comparison is false and count comes
            // out null.
            int? count = group?.Images.Count > MAX_IMAGE_COUNT ? MAX_IMAGE_COUNT : group?.Images.Count;

            // A count of 0 from an empty group still takes this branch and yields an empty Options
            // with paging hidden; only a null count gets the placeholder.
            if (count != null)
            {
                // Paging dots are shown only when there is more than one image to swipe through.
                IsPagingVisible = count > 1;

                var images = p.ImageGroups.First().Images
                    .Select(x => new ImageCollectionViewCellViewModel(x.Link))
                    .Take((int)count)
                    .ToList();
                Options = new ObservableCollection<ImageCollectionViewCellViewModel>(images);
            }
            else
			{
                // Without an image group the pager holds a single placeholder image, so the header
                // never shows an empty pager.
                Options = new ObservableCollection<ImageCollectionViewCellViewModel>
				{
                    new ImageCollectionViewCellViewModel("res:img_no_category")
				};

                IsPagingVisible = false;
			}

            OpenReviewsCommand = openReviewsCommand;

            // Without a bottomline, the score stays 0 and the stars and review label stay hidden.
            if (bottomline != null)
            {
                AverageReviewScore = bottomline.AverageScoreRoundedToNearestHalf();
                // Stars appear whenever a bottomline exists, even with zero reviews, but the count
                // label needs at least one review.
                IsReviewsLabelVisible = bottomline.TotalReview > 0;
                AreReviewStarsVisible = true;
                // For example, 12 reviews give "12 " followed by the localized Reviews text.
                NumberOfStarsText = string.Format("{0} {1}", bottomline.TotalReview, Strings.Reviews);
            }
        }
    }
}
