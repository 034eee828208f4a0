using System;
using System.Linq;
using Foundation;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    /// <summary>
    /// What the list screens written by page name use beside the base: the page they show, the
    /// table under its other name, the flag that asks to report the page, and the cell update
    /// their mappings hand each row to.
    /// </summary>
    public abstract partial class BaseListViewController<TViewModel>
    {
        protected BaseListViewController(PageViews page)
        {
            Page = page;
        }

        /// <summary>The page this screen shows, as it is reported.</summary>
        public PageViews? Page { get; }

        public UITableView ListTableView => TableView;

        /// <summary>Bound from the view model: true when the page is to be reported on appearing.</summary>
        public bool? NewRelicAction { get; set; }

        /// <summary>Gives the row's cell the cell view model it shows.</summary>
        protected void UpdateCell(UITableViewCell cell, object item)
        {
            if (cell is IMvxBindingContextOwner owner)
                owner.BindingContext.DataContext = item;
        }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    /// <summary>The pages the app reports by name.</summary>
    public enum PageViews
    {
        WarrantyNewAccount,
        AccountWarranty,
        ClientZipCode,
        ViewAllMemberOffers,
    }

    /// <summary>Reports the pages a screen shows to the app's analytics.</summary>
    public static class MyNewRelicHelper
    {
        /// <summary>The screen's page (or its title when it names none) is tracked as a page view.</summary>
        public static void Screen(UIViewController screen)
        {
            var page = screen.GetType().GetProperty("Page")?.GetValue(screen)?.ToString() ?? screen.Title ?? screen.GetType().Name;
            if (Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IAggregatedServices>(out var services))
                services.AnalyticsService?.TrackPage(page);
        }
    }

    /// <summary>A cell mapping written by names: the cell view model and the cell that shows it.</summary>
    public class NamedCellViewModelMapping : ICellMapping
    {
        public NamedCellViewModelMapping(string cellViewModelName, string cellName, Action<UITableViewCell, object> update)
        {
            Key = cellName;
            Nib = UINib.FromName(cellName, NSBundle.MainBundle);
            CellViewModelType = CellViewModelTypes.GetOrAdd(cellViewModelName ?? string.Empty, name => typeof(BaseCellViewModel).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == name) ?? typeof(NoRows));
            Update = update;
        }

        // The cell view model types by name, looked up once (the screens make their mappings anew
        // each time they are asked).
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, Type> CellViewModelTypes = new();

        public string Key { get; }

        public UINib Nib { get; }

        public Type CellViewModelType { get; }

        public Action<UITableViewCell, object> Update { get; }

        /// <summary>Stands as the row type of a mapping whose cell view model the app does not hold.</summary>
        private abstract class NoRows
        {
        }
    }

    public static class CellViewModelMappingExtensions
    {
        /// <summary>
        /// The mapping of the cell view model of that name to the cell of that name, whose rows
        /// the update is handed when they are made.
        /// </summary>
        public static ICellMapping CreateCellViewModelMapping(this IListViewDelegate screen, string cellViewModelName, string cellName, Action<UITableViewCell, object> update)
            => new NamedCellViewModelMapping(cellViewModelName, cellName, update);
    }
}
