// What the device-detail and calibration screens call: the
// typed binding sets they create, the settings they read, and the
// rows the device-detail screen maps.
using Foundation;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Shop;
using UIKit;

namespace Ralmevik.iOS.Views.MyPool
{
    public partial class DeviceDetailViewController
    {
        /// <summary>True clears the table's background, so the screen's colour shows behind the sections.</summary>
        public bool ClearBackgroundColorSections
        {
            get => TableView?.BackgroundColor == UIColor.Clear;
            set
            {
                if (value && TableView != null)
                    TableView.BackgroundColor = UIColor.Clear;
            }
        }

        private MvxFluentBindingDescriptionSet<DeviceDetailViewController, DeviceDetailViewModel> CreateBindingSet()
            => this.CreateBindingSet<DeviceDetailViewController, DeviceDetailViewModel>();
    }

    public partial class CalibrationProgressViewController
    {
        private MvxFluentBindingDescriptionSet<CalibrationProgressViewController, CalibrationProgressViewModel> CreateBindingSet()
            => this.CreateBindingSet<CalibrationProgressViewController, CalibrationProgressViewModel>();
    }

    /// <summary>The settings the device screens read.</summary>
    static class AppSettings
    {
        public static Microsoft.Extensions.Logging.ILogger Logger => MvvmCross.Mvx.IoCProvider.Resolve<Microsoft.Extensions.Logging.ILogger>();

        /// <summary>The customer care page the help button opens.</summary>
        public static string HelpURL => UrlConstants.CustomerCareServices;
    }

    public static class DeviceScreensViewExtensions
    {
        /// <summary>Pins the view to all four edges of its superview.</summary>
        public static NSLayoutConstraint[] AutoPinEdgesToSuperviewEdges(this UIView view) => view.FillInParent(view.Superview);
    }
}

namespace Ralmevik.iOS.Cells
{
    /// <summary>A link row of the device-detail screen (StringViewModel).</summary>
    [Register(nameof(HyperlinkTableViewCell))]
    public class HyperlinkTableViewCell : BaseTableViewCell
    {
    }

    /// <summary>The pool name and link row of the device-detail screen (DeviceInfoItemViewModel).</summary>
    [Register(nameof(PoolNameAndHyperLinkTableViewCell))]
    public class PoolNameAndHyperLinkTableViewCell : BaseTableViewCell
    {
    }

    /// <summary>The device orientation choice row of the device-detail screen.</summary>
    [Register(nameof(DeviceOrientationHorizontalTableViewCell))]
    public class DeviceOrientationHorizontalTableViewCell : BaseTableViewCell
    {
    }

    /// <summary>The device orientation row of the device-detail screen, read only (StringViewModel).</summary>
    [Register(nameof(DeviceOrientationReadOnlyTableViewCell))]
    public class DeviceOrientationReadOnlyTableViewCell : BaseTableViewCell
    {
    }
}

namespace Ralmevik.iOS.Views.MyPool
{
    public partial class AbhCalibrationViewController
    {
        /// <summary>The view holding the steps table.</summary>
        [Outlet]
        UIView ContentView { get; set; }
    }
}

namespace Ralmevik.iOS.Views.Cells.MyPool
{
    using Ralmevik.Core.ViewModels.FindDealer;

    /// <summary>The title row above the kit calibration steps.</summary>
    [Register(nameof(AbhCalibrationSectionHeaderCell))]
    public class AbhCalibrationSectionHeaderCell : BaseTableViewCell
    {
        [Outlet]
        UILabel TitleLabel { get; set; }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AbhCalibrationSectionHeaderCell, AbhCalibrationStepsSectionHeaderViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            set.Apply();
        }
    }

    /// <summary>One kit calibration step: its number and text, checked once done.</summary>
    [Register(nameof(AbhCalibrationStepCell))]
    public class AbhCalibrationStepCell : BaseTableViewCell
    {
        [Outlet]
        UILabel StepTitleLabel { get; set; }

        [Outlet]
        UILabel StepTextLabel { get; set; }

        [Outlet]
        UIView DoneView { get; set; }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AbhCalibrationStepCell, AbhCalibrationStepViewModel>();
            set.Bind(StepTitleLabel).To(vm => vm.StepTitle);
            set.Bind(StepTextLabel).To(vm => vm.Text);
            set.Bind(DoneView).For("Hidden").To(vm => vm.IsDone).WithConversion("InvertedBool");
            set.Apply();
        }
    }
}

namespace Ralmevik.iOS.Tools.Helpers
{
    public static class TableSubclassBindingExtensions
    {
        /// <summary>WithMappings for a binding of a table subclass (the steps' DynamicHeightTableView).</summary>
        public static MvxFluentBindingDescription<TTable, TSource> WithMappings<TTable, TSource>(this MvxFluentBindingDescription<TTable, TSource> binding, System.Collections.Generic.IEnumerable<ICellMapping> mappings)
            where TTable : UITableView
            => binding;
    }
}
