/*
 * Store card cell that hosts its own inner table. ApplyBindings builds a
 * PolymorphicTableViewSource for InfoTable that maps HoursViewModel items to HoursTableViewCell.
 * It then binds the card title, and binds the view model's ListItems as that source's items. Setup
 * makes ExpandWrapper clip its contents.
 */
using CoreGraphics;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.DataSources;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Utils;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using ObjCRuntime;
using System.Drawing;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CollectionTableViewCell))]
public class CollectionTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Write-only. Assigning hands the source to InfoTable through ApplyBindingAndReload, and there
    /// is no getter to read it back.
    /// </summary>
    public PolymorphicTableViewSource Source
    {
        set => this.InfoTable.ApplyBindingAndReload(value);
    }

    protected override void Setup()
    {
        base.Setup();

        // ExpandWrapper keeps autoresizing-mask constraints, so its frame decides its size.
        // Clipping hides any content past that frame.
        ExpandWrapper.TranslatesAutoresizingMaskIntoConstraints = true;
        ExpandWrapper.ClipsToBounds = true;
    }

    private void RefreshTable()
    {
    }

    protected override void ApplyBindings()
    {
        // The inner table lists the card's rows (store hours: a day and its hours each).
        var source = new PolymorphicTableViewSource(InfoTable, new TableViewCellFactory(InfoTable, new ICellMapping[]
        {
            new CellMapping<Ralmevik.Core.ViewModels.Cells.HoursViewModel, HoursTableViewCell>(),
        }));
        // The source reaches InfoTable before the binding set is applied, so the items bound below
        // land in a source the table already uses.
        Source = source;
        // Title feeds the card's label. ListItems feeds the inner source's ItemsSource, which
        // supplies InfoTable's rows.
        var set = this.CreateBindingSet<CollectionTableViewCell, Ralmevik.Core.ViewModels.Cells.StoreCollectionCellViewModelBase>();
        set.Bind(Title).To(vm => vm.Title);
        set.Bind(source).For(v => v.ItemsSource).To(vm => vm.ListItems);
        set.Apply();
    }

    private void SetInfoTableHeightConstant()
    {
    }

    [Outlet]
    UILabel CurrentlyClosed { get; set; }

    [Outlet]
    UIView ExpandWrapper { get; set; }

    [Outlet]
    UIImageView Image { get; set; }

    [Outlet]
    UITableView InfoTable { get; set; }

    [Outlet]
    NSLayoutConstraint InfoTableHeight { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Disposes each of the six outlets, the inner table included, and sets it to null.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (CurrentlyClosed != null)
        {
            CurrentlyClosed.Dispose();
            CurrentlyClosed = null;
        }

        if (ExpandWrapper != null)
        {
            ExpandWrapper.Dispose();
            ExpandWrapper = null;
        }

        if (Image != null)
        {
            Image.Dispose();
            Image = null;
        }

        if (InfoTable != null)
        {
            InfoTable.Dispose();
            InfoTable = null;
        }

        if (InfoTableHeight != null)
        {
            InfoTableHeight.Dispose();
            InfoTableHeight = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
