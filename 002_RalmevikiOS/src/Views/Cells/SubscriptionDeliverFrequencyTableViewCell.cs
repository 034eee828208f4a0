/*
 * Renders one delivery-frequency choice: title, detail, frequency and time-period labels, plus a
 * cell background and a radio image tint that both follow the row's Selected flag through
 * BoolToColorValueConverter.
 */
using Ralmevik.Core.ViewModels.Subscriptions.Cells.Deliver;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Theming;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class SubscriptionDeliverFrequencyTableViewCell : Ralmevik.iOS.Views.Base.BaseSubscriptionDeliverTableViewCell
    {
        protected override void Setup()
        {
            base.Setup();
            // Gives the radio image the color named by TintColor from the start.
            RadioButton.TintColor = UIColor.FromName(TintColor);
        }

        protected override void ApplyBindings()
        {
            world.Bind(TitleLabel, "Text", nameof(FrequencyCellViewModel.Title));
            world.Bind(DetailLabel, "Text", nameof(FrequencyCellViewModel.Detail));

            // With Selected true the cell background becomes the HighlightColor color, and with
            // false it becomes the BackgroundColor color, so toggling selection swaps the row's
            // shade.
            world.Bind(this, nameof(BackgroundColor), nameof(FrequencyCellViewModel.Selected))
                            .For(v => v.BackgroundColor)
                            .WithConversion<BoolToColorValueConverter, BoolToColorValueParameters>(new BoolToColorValueParameters()
                            {
                                TrueValue = UIColor.FromName(HighlightColor),
                                FalseValue = UIColor.FromName(BackgroundColor),
                            });

            // Both converter values are the same TintColor color, so the tint stays the same
            // whether Selected is true or false.
            world.Bind(RadioButton, "Image", nameof(FrequencyCellViewModel.Selected))
                .For(v => v.TintColor)
                .WithConversion<BoolToColorValueConverter, BoolToColorValueParameters>(new BoolToColorValueParameters()
                {
                    TrueValue = UIColor.FromName(TintColor),
                    FalseValue = UIColor.FromName(TintColor),
                });
            world.Bind(FrequencyLabel, "Text", nameof(FrequencyCellViewModel.Frequency));
            world.Bind(TimePeriodLabel, "Text", nameof(FrequencyCellViewModel.Time));
        }
    }
}
