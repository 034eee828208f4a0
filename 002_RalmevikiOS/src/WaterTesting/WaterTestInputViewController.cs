/*
 * Collects a water test's input for WaterTestInputViewModel. The rows appear in the designer-made
 * WaterInputTableView, which TableView hands to the base list controller, and ViewModelMappings
 * pairs the text line, pool picker and chemical input view models with their cells. ViewDidLoad
 * puts the validation label and save button into the button container and makes it the table
 * footer. ApplyBindings then ties the button and label to the view model, and
 * ReleaseDesignerOutlets disposes and clears all four outlets.
 */
using Foundation;
using System.Collections.Generic;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.View;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using UIKit;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using MvvmCross.Base;
using CoreGraphics;
using Ralmevik.iOS.Extentions;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.WaterTesting;

/// <summary>
/// MvvmCross presents the screen modally, inside a navigation controller of its own.
/// </summary>
[MvxModalPresentation( WrapInNavigationController = true )]
[Register( "WaterTestInputViewController" )]
public class WaterTestInputViewController : Ralmevik.iOS.View.Base.BaseListViewController<WaterTestInputViewModel>
{
    #region Outlets

    [Outlet]
    UIKit.UIView ButtonContainer { get; set; }

    [Outlet]
    UIKit.UIButton SaveButton { get; set; }

    [Outlet]
    UIKit.UILabel ValidationErrorLabel { get; set; }

    [Outlet]
    UIKit.UITableView WaterInputTableView { get; set; }

    #endregion

    #region Properties

    #region TableView

    public override UIKit.UITableView TableView
    {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get => WaterInputTableView;
    }

    #endregion

    #region ViewModelMappings

    /// <summary>
    /// The text line, the pool picker and the chemical input rows. Each view model type can map
    /// to only one cell; an unmapped type is shown by the cell named after it, if there is one.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
        get
        {
            return new[]
            {
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.PlainTextCellViewModel, Ralmevik.iOS.Views.Cells.PlainTextTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.DropDownCellViewModel, Ralmevik.iOS.Views.Cells.DropDownTableViewCell>(),
                ViewModelMapping.Create<Ralmevik.Core.ViewModels.Cells.WaterTestingInputCellViewModel, Ralmevik.iOS.Views.Cells.WaterTestInputTableViewCell>()
            };
        }
    }

    #endregion

    #endregion

    #region Disposal

    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    private void ReleaseDesignerOutlets()
    {
        if ( ButtonContainer != null )
        {
            ButtonContainer.Dispose();
            ButtonContainer = null;
        }

        if ( SaveButton != null )
        {
            SaveButton.Dispose();
            SaveButton = null;
        }

        if ( ValidationErrorLabel != null )
        {
            ValidationErrorLabel.Dispose();
            ValidationErrorLabel = null;
        }

        if ( WaterInputTableView != null )
        {
            WaterInputTableView.Dispose();
            WaterInputTableView = null;
        }
    }

    #endregion

    #region Life Cycles

    #region ViewDidLoad

    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    public override void ViewDidLoad()
    {
        // Base setup runs first; the footer work below uses outlets from the designer file, which
        // are connected by the time the view has loaded.
        base.ViewDidLoad();

        // The base list controller makes the table the whole view, so the validation message and
        // the save button are shown below the rows, as the table's footer.
        ButtonContainer.AddSubviews(ValidationErrorLabel, SaveButton);
        // Sets the title from the shared strings, replacing whatever the designer file gave; the
        // bindings below leave the title alone.
        SaveButton.SetTitle(Ralmevik.Core.Tools.Strings.Next, UIControlState.Normal);
        // UIKit sizes a table footer from its frame height, so the container's height decides how
        // much room the label and button get.
        TableView.TableFooterView = ButtonContainer;
    }

    #endregion

    #region ApplyBindings

    [System.Runtime.CompilerServices.MethodImpl( System.Runtime.CompilerServices.MethodImplOptions.NoInlining )]
    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<WaterTestInputViewController, WaterTestInputViewModel>();
        // Tapping runs NextButtonClickedCommand; MvvmCross also enables the button only while the
        // command can execute.
        set.Bind(SaveButton).To(vm => vm.NextButtonClickedCommand);
        set.Bind(ValidationErrorLabel).For(v => v.Text).To(vm => vm.ValidationErrorMessage);
        // The Visible binding hides the label while ShowErrorMessage is false.
        set.Bind(ValidationErrorLabel).For("Visible").To(vm => vm.ShowErrorMessage);
        // None of the bindings take effect until Apply.
        set.Apply();
    }

    #endregion

    #endregion
}
