using System;
using Foundation;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Base
{
    /// <summary>The store locators' constructors, title, rebinding and empty state.</summary>
    public abstract partial class BaseStoreLocatorViewController<TViewModel>
    {
        protected BaseStoreLocatorViewController()
        {
        }

        /// <summary>Where the screen's title shows: its navigation item.</summary>
        public UINavigationItem ViewModelTitle => NavigationItem;

        /// <summary>Shows the view model's values again (the bindings re-read their sources).</summary>
        protected void UpdateViewBindings()
        {
            var context = BindingContext.DataContext;
            BindingContext.DataContext = null;
            BindingContext.DataContext = context;
        }
    }

    public abstract partial class BaseMappedStoreLocatorViewController<TViewModel>
    {
        protected BaseMappedStoreLocatorViewController()
        {
        }

        [Outlet]
        UIView EmptyStateSegmentedView { get; set; }

        /// <summary>The empty state shows while the view model found no stores.</summary>
        bool EmptyStateVisibility => ViewModel?.IsEmpty ?? true;
    }

    public static class StoreLocatorViewModelExtensions
    {
        /// <summary>Searches stores for the text (the view model's find-stores command).</summary>
        public static void SearchResults(this BaseStoreLocatorListViewModel viewModel, string text)
        {
            if (viewModel.FindStoresCommand.CanExecute(text))
                viewModel.FindStoresCommand.Execute(text);
        }

        extension(BaseStoreLocatorListViewModel viewModel)
        {
            /// <summary>A search is on while there is search text.</summary>
            public bool IsSearching => !string.IsNullOrEmpty(viewModel.SearchText);
        }
    }
}

namespace Ralmevik.iOS.Tools.Bindings
{
    /// <summary>Names of the target bindings the store locators bind.</summary>
    public static class StoreLocatorBindingExtensions
    {
        public static string BindTouch(this UIButton button) => "TouchUpInside";

        public static string Visible(this UIView view) => "Visible";

        /// <summary>A constraint that is "visible" takes part in the layout.</summary>
        public static string ConstraintVisible(this NSLayoutConstraint constraint) => nameof(NSLayoutConstraint.Active);
    }
}

namespace Ralmevik.iOS.Tools.Style
{
    public static class StyleConstants
    {
        public static class Colors
        {
            public static readonly UIColor LightBlue = UIColor.FromRGB(0, 156, 222);
        }
    }
}

namespace Ralmevik.Core.Services.Localization
{
    /// <summary>The app's texts by key (the string table; the key itself where it has none).</summary>
    public class LocalizationService
    {
        public static LocalizationService Current { get; } = new LocalizationService();

        public string this[string key] => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key) ?? key;
    }

    public static class AppStrings
    {
        public const string StoreLocatorTitle = nameof(StoreLocatorTitle);
    }
}
