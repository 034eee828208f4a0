/*
 * Collection cell for one chemical reading of a water test: its date, its value, the ideal range
 * and a coloured icon. It has no shadow, and Setup adds nothing to the base, so all of its content
 * comes from ApplyBindings, which the base calls after Setup when the nib wakes. The bindings
 * target WaterTestChemicalValueCellViewModel. ReleaseDesignerOutlets disposes the four outlets and
 * sets each to null.
 */
using CoreGraphics;
using Prisatix.MAUI.Abstractions;
using Foundation;
using Ralmevik.Core.ViewModel.PullTest;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Reusable;
using Ralmevik.iOS.Views.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestChemicalValueCollectionViewCell")]
    public class WaterTestChemicalValueCollectionViewCell : BaseCollectionViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestChemicalValueCollectionViewCell()
        {
            System.Diagnostics.Debug.WriteLine("WaterTestChemicalValueCollectionViewCell registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();


        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestChemicalValueCollectionViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestChemicalValueCellViewModel>();

            // Core keeps the test's local time already formatted for display.
            set.Bind(DateLabel).For("Text").To(vm => vm.WaterTestValue.LocalTime);

            // The chemical's colour feeds the icon background.
            set.Bind(IconView).For("BackgroundColor").To(vm => vm.Color).WithConversion(new BackgroundCodeRiskColorValueConverter());
            // The range text comes from HistoryModel, while the date and value come from
            // WaterTestValue; these are two separate objects on the cell view model.
            set.Bind(IdealRangeLabel).For(v => v.Text).To(vm => vm.HistoryModel.IdealLabel);
            // ValueFormated already holds display text, so the label shows it without conversion.
            set.Bind(ValueLabel).For(v => v.Text).To(vm => vm.WaterTestValue.ValueFormated);

            set.Apply();
        }

        #endregion
        #region Private Methods
        void ReleaseDesignerOutlets()
        {
            if(DateLabel != null)
            {
                DateLabel.Dispose();
                DateLabel = null;
            }
            if(IconView != null)
            {
                IconView.Dispose();
                IconView = null;
            }
            if(IdealRangeLabel != null)
            {
                IdealRangeLabel.Dispose();
                IdealRangeLabel = null;
            }
            if(ValueLabel != null)
            {
                ValueLabel.Dispose();
                ValueLabel = null;
            }
        }
        [Outlet]
        UILabel ValueLabel {get;set;}
        [Outlet]
        UILabel IdealRangeLabel {get;set;}
        [Outlet]
        UIView IconView {get;set;}
        [Outlet]
        UILabel DateLabel {get;set;}
        #endregion
    }
}
