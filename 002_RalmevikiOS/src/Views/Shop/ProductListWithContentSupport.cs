using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Humanizer;
using MvvmCross.Converters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>What the category screen reads beside its view model.</summary>
    public static partial class Theme
    {
        public static string ProductSingle => Strings.Products.Singularize();

        public static string ProductMultiple => Strings.Products;

        /// <summary>The category screen's other rows: the empty and error rows and the loading row.</summary>
        public static IEnumerable<CellMapping> ProductListWithContentViewCellMappingValue => new[]
        {
            new CellMapping(nameof(ProductListWithContentViewModel.NoDataCellViewModel), nameof(EmptyStateTableViewCell)),
            new CellMapping(nameof(BaseProductLoadingViewModel), nameof(LoadMoreTableViewCell)),
        };
    }

    public static partial class SettingsStateManager
    {
        /// <summary>The text the shopper last searched for this session.</summary>
        public static string SearchText { get; set; }
    }

    /// <summary>The products bar fades while the screen is in order mode.</summary>
    public class OrderModeToBarAlphaConvertor : MvxValueConverter<bool, nfloat>
    {
        protected override nfloat Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value ? 0.5f : 1f;
    }

    public class InvertValeConvertor : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
    }

    /// <summary>A row list that tells of each change.</summary>
    public class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
    }

    /// <summary>A row of a list screen.</summary>
    public interface IListItemViewModel
    {
    }

    public static class ProductListViewExtensions
    {
        public static bool IsOne(this int count) => count == 1;

        /// <summary>The view's own height constraint, or null where it has none.</summary>
        public static NSLayoutConstraint HeightConstraint(this UIView view)
            => view.Constraints?.FirstOrDefault(c => c.FirstItem == view && c.FirstAttribute == NSLayoutAttribute.Height && c.SecondItem == null);

        /// <summary>The view's greatest width, made where the layout gives none.</summary>
        public static NSLayoutConstraint MaxWidthConstraint(this UIView view)
        {
            var constraint = view.Constraints?.FirstOrDefault(c => c.FirstItem == view && c.FirstAttribute == NSLayoutAttribute.Width && c.Relation == NSLayoutRelation.LessThanOrEqual);
            if (constraint == null)
            {
                constraint = view.WidthAnchor.ConstraintLessThanOrEqualTo(view.Frame.Width);
                constraint.Active = true;
            }
            return constraint;
        }

        /// <summary>The space between the view's right edge and its parent's, made where the layout gives none.</summary>
        public static NSLayoutConstraint RightConstraint(this UIView view)
        {
            var parent = view.Superview;
            var constraint = parent?.Constraints?.FirstOrDefault(c => (c.FirstItem == view || c.SecondItem == view) && (c.FirstAttribute == NSLayoutAttribute.Trailing || c.FirstAttribute == NSLayoutAttribute.Right));
            if (constraint == null && parent != null)
            {
                constraint = parent.TrailingAnchor.ConstraintEqualTo(view.TrailingAnchor);
                constraint.Active = true;
            }
            return constraint ?? view.WidthAnchor.ConstraintGreaterThanOrEqualTo(0);
        }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class GoneBindingExtensions
    {
        /// <summary>Binds whether the view is gone (hidden).</summary>
        public static string BindGone(this UIView view) => MvvmCross.Platforms.Ios.Binding.MvxIosPropertyBinding.UIView_Hidden;

        /// <summary>Binds a command to the search bar's start of editing.</summary>
        public static string BindEditingStarted(this UISearchBar searchBar) => nameof(UISearchBar.OnEditingStarted);
    }
}
