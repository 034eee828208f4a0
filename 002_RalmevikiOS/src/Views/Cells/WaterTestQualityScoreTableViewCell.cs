/*
 * Table cell that shows a water test quality score as a large percentage under a title. Setup
 * enlarges the percentage font and gives the title a translated default. ApplyBindings then binds
 * both labels to WaterTestQualityScoreCellViewModel, so Title from the view model replaces that
 * default.
 */
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Views.Base;
using UIKit;
using Prisatix.MAUI.Abstractions;
using Ralmevik.Core.Strings;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestQualityScoreTableViewCell")]
    public class WaterTestQualityScoreTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestQualityScoreTableViewCell()
        {
            System.Diagnostics.Debug.WriteLine("WaterTestQualityScoreTableViewCell registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            // WithSize keeps the font set in the nib and changes only its size, to 47 points.
            PercentageLabel.Font = PercentageLabel.Font.WithSize(47);
            // This translated text is shown only until the Title binding supplies a value.
            TitleLabel.Text = "QualityScoreLabel".Translate();
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<WaterTestQualityScoreTableViewCell, Ralmevik.Core.ViewModels.Cells.WaterTestQualityScoreCellViewModel>();

            // Core's cell view model gives the title and the score as text ("85%").
            set.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
            set.Bind(PercentageLabel).For(v => v.Text).To(vm => vm.Percentage);

            set.Apply();
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Disposes the three outlets and sets each to null, so a second call finds nothing to
        /// release.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if(BackgroundImage != null)
            {
                BackgroundImage.Dispose();
                BackgroundImage = null;
            }
            if(PercentageLabel != null)
            {
                PercentageLabel.Dispose();
                PercentageLabel = null;
            }
            if(TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
        [Outlet]
        UILabel TitleLabel {get;set;}
        [Outlet]
        UILabel PercentageLabel {get;set;}
        [Outlet]
        UIImageView BackgroundImage {get;set;}
        #endregion
    }
}
