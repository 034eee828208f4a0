using System;
using System.Collections;
using System.Windows.Input;
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// What the subscription detail cell calls: its binder,
    /// and the inner table of the subscription's products.
    /// </summary>
    public partial class SubscriptionDetailTableViewCell
    {
        /// <summary>Binds by name like the other cells' binder, layout constraints too.</summary>
        ObjectBinder world => new ObjectBinder(this);

        class ObjectBinder
        {
            readonly IMvxBindingContextOwner _owner;

            public ObjectBinder(IMvxBindingContextOwner owner) => _owner = owner;

            public void Bind(object target, string targetProperty, string sourcePath)
            {
                var binding = _owner.CreateBinding(target).For(targetProperty).To(sourcePath);
                // A constraint's constant is an nfloat.
                if (target is NSLayoutConstraint)
                    binding = binding.WithConversion(new ToNFloatConverter());
                binding.Apply();
            }
        }

        class ToNFloatConverter : MvvmCross.Converters.MvxValueConverter<float, nfloat>
        {
            protected override nfloat Convert(float value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value;
        }

        MvxTableViewSource Source { get; set; }

        void RegisterCell(UITableView tableView)
            => tableView.RegisterNibForCellReuse(UINib.FromName(nameof(SubscriptionProductDetailTableViewCell), NSBundle.MainBundle), nameof(SubscriptionProductDetailTableViewCell));

        UITableViewCell SetupCell(UITableView tableView, NSIndexPath indexPath, object item)
            => tableView.DequeueReusableCell(nameof(SubscriptionProductDetailTableViewCell), indexPath);
    }

    public static class TableViewSourceExtensions
    {
        /// <summary>
        /// Gives the table a source showing the items: the cells are registered once, then each
        /// row's cell is made by <paramref name="setupCell"/> and bound to its item.
        /// </summary>
        public static UITableViewSource ViewSource(this UITableView tableView, IEnumerable items, Action<UITableView> registerCell, Func<UITableView, NSIndexPath, object, UITableViewCell> setupCell)
        {
            registerCell(tableView);
            var source = new CellFactoryTableViewSource(tableView, setupCell) { ItemsSource = items };
            tableView.Source = source;
            return source;
        }

        /// <summary>Runs the command when it can run (a tap on a cell's label).</summary>
        public static void Execute(this UIView view, ICommand command)
        {
            if (command?.CanExecute(null) == true)
                command.Execute(null);
        }

        class CellFactoryTableViewSource : MvxTableViewSource
        {
            readonly Func<UITableView, NSIndexPath, object, UITableViewCell> _setupCell;

            public CellFactoryTableViewSource(UITableView tableView, Func<UITableView, NSIndexPath, object, UITableViewCell> setupCell) : base(tableView)
            {
                _setupCell = setupCell;
            }

            protected override UITableViewCell GetOrCreateCellFor(UITableView tableView, NSIndexPath indexPath, object item) => _setupCell(tableView, indexPath, item);
        }
    }
}
