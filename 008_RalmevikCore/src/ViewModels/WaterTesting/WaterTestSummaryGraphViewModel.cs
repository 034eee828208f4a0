/*
 * Builds the display state for one chemical reading's range graph from a
 * WaterTestSummaryChemicalModel. The public constructor first runs the private one to load the
 * localized labels. It then copies and formats the model's ranges and reading, picks the info
 * icon, and sets the visibility flags and gradient colours in one pass. isDetailView chooses
 * between two layouts. The detail layout always shows the full range and the model's gradient,
 * while the summary layout hides the range and marker when no value was entered and uses default
 * gradient colours. Every property raises change notifications through SetProperty, so bound views
 * update if a value is reassigned later.
 */
using System.Drawing;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Constants;
using MvvmCross.ViewModels;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.WaterTesting
{
    public class WaterTestSummaryGraphViewModel : MvxViewModel
    {
        private string _notEnteredText;

        public string NotEnteredText
        {
            get => _notEnteredText;
            set => SetProperty(ref _notEnteredText, value);
        }

        private string _idealText;

        public string IdealText
        {
            get => _idealText;
            set => SetProperty(ref _idealText, value);
        }
        
        private string _inStoreText;

        public string InStoreText
        {
            get => _inStoreText;
            set => SetProperty(ref _inStoreText, value);
        }

        private string _minRange;

        public string MinRange
        {
            get => _minRange;
            set => SetProperty(ref _minRange, value);
        }
        
        private string _maxRange;

        public string MaxRange
        {
            get => _maxRange;
            set => SetProperty(ref _maxRange, value);
        }
        
        private string _maxIdealRange;

        public string MaxIdealRange
        {
            get => _maxIdealRange;
            set => SetProperty(ref _maxIdealRange, value);
        }
        
        private string _minIdealRange;

        public string MinIdealRange
        {
            get => _minIdealRange;
            set => SetProperty(ref _minIdealRange, value);
        }
        
        private string _sampleValue;

        public string SampleValue
        {
            get => _sampleValue;
            set => SetProperty(ref _sampleValue, value);
        }

        private Color _chemicalColor;

        public Color ChemicalColor
        {
            get => _chemicalColor;
            set => SetProperty(ref _chemicalColor, value);
        }
        private string _abbreviation;

        public string Abbreviation
        {
            get => _abbreviation;
            set => SetProperty(ref _abbreviation, value);
        }

        private WaterTestType _waterTestType;

        public WaterTestType WaterTestType
        {
            get => _waterTestType;
            set => SetProperty(ref _waterTestType, value);
        }
        
        private WaterTestSummaryChemicalModel _waterTestingModel;

        public WaterTestSummaryChemicalModel WaterTestingModel
        {
            get => _waterTestingModel;
            set => SetProperty(ref _waterTestingModel, value);
        }

        private bool _isValueEntered;

        public bool IsValueEntered
        {
            get => _isValueEntered;
            set => SetProperty(ref _isValueEntered, value);
        }

        private string _infoIcon;

        public string InfoIcon
        {
            get => _infoIcon;
            set => SetProperty(ref _infoIcon, value);
        }
        
        private bool _idealRangeVisible;

        public bool IdealRangeVisible
        {
            get => _idealRangeVisible;
            set => SetProperty(ref _idealRangeVisible, value);
        }
        
        private bool _markerVisible;

        public bool MarkerVisible
        {
            get => _markerVisible;
            set => SetProperty(ref _markerVisible, value);
        }
        
        private bool _minMaxRangeVisible;

        public bool MinMaxRangeVisible
        {
            get => _minMaxRangeVisible;
            set => SetProperty(ref _minMaxRangeVisible, value);
        }
        
        private bool _notEnteredVisible;
        
        public bool NotEnteredVisible
        {
            get => _notEnteredVisible;
            set => SetProperty(ref _notEnteredVisible, value);
        }
        
        private Color _gradientBeginingColor;

        public Color GradientBeginingColor
        {
            get => _gradientBeginingColor;
            set => SetProperty(ref _gradientBeginingColor, value);
        }
        
        private Color _gradientEndColor;

        public Color GradientEndColor
        {
            get => _gradientEndColor;
            set => SetProperty(ref _gradientEndColor, value);
        }

        private bool _infoIconVisible;

        public bool InfoIconVisible
        {
            get => _infoIconVisible;
            set => SetProperty(ref _infoIconVisible, value);
        }
        
        /// <summary>
        /// Kept private so it only runs chained from the public constructor; it fills the fixed
        /// localized labels, with the not-entered label upper-cased.
        /// </summary>
        private WaterTestSummaryGraphViewModel()
        {
            IdealText = Strings.Ideal;
            NotEnteredText = Strings.Not_Entered.ToUpper();
            InStoreText = Strings.In_Store_Test;
        }

        /// <summary>
        /// isDetailView picks the layout, and the default false gives the summary layout.
        /// IsValueEntered must be set before the visibility flags because they all read it.
        /// </summary>
        public WaterTestSummaryGraphViewModel(WaterTestSummaryChemicalModel model, bool isDetailView = false) : this()
        {
            WaterTestingModel = model;
            
            // A reading counts as entered only when CurrentValue has a value; every visibility
            // rule below depends on this flag.
            IsValueEntered = model.CurrentValue.HasValue;
            // Visible by default; only the detail branch turns it off.
            InfoIconVisible = true;

            MinRange = model.MinRange.UpToOneDecimalPlace();
            MaxRange = model.MaxRange.UpToOneDecimalPlace();
            MinIdealRange = model.MinIdealRange.UpToOneDecimalPlace();
            MaxIdealRange = model.MaxIdealRange.UpToOneDecimalPlace();
            
            // A missing reading is formatted as if it were 0, so this text cannot tell a real zero
            // from no reading; IsValueEntered and MarkerVisible carry that distinction.
            SampleValue = model.CurrentValue.GetValueOrDefault(0).UpToOneDecimalPlace();
            Abbreviation = model.Abbreviation;
            WaterTestType = model.WaterTestType;
            
            // The icon follows IsValueWithinIdealRange alone, without checking IsValueEntered, so
            // a missing reading gets whichever icon the model's flag gives it.
            InfoIcon = model.IsValueWithinIdealRange ? "ic_info" : "ic_problemred";
            ChemicalColor = model.ChemicalColor;

            // Detail layout: the range labels and the model gradient always show, the marker only
            // with a reading, the not-entered label never, and the ideal band whenever the model
            // defines one, even without a reading.
            if (isDetailView)
            {                
                GradientBeginingColor = model.BeginGradientColor;
                GradientEndColor = model.EndGradientColor;
                MinMaxRangeVisible = true;
                MarkerVisible = IsValueEntered;
                NotEnteredVisible = false;
                IdealRangeVisible = model.HasIdealRange;
                InfoIconVisible = false;

                // Returning here skips the summary rules below, which would otherwise overwrite
                // these flags and colours.
                return;
            }

            // Summary layout: with no reading, the ideal band, marker and range labels are hidden
            // and the not-entered label shows. With a reading the reverse holds, though the ideal
            // band still needs HasIdealRange.
            IdealRangeVisible = IsValueEntered && model.HasIdealRange;
            MarkerVisible = IsValueEntered;
            MinMaxRangeVisible = IsValueEntered;
            NotEnteredVisible = !IsValueEntered;

            // With no reading, the graph uses the shared default gradient instead of the
            // chemical's own colours.
            if (NotEnteredVisible)
            {
                GradientBeginingColor = Constants.Colors.DefaultGradientBeginColor;
                GradientEndColor = Constants.Colors.DefaultGradientEndColor;

                return;
            }

            // Reached only in the summary layout when a value was entered.
            GradientBeginingColor = model.BeginGradientColor;
            GradientEndColor = model.EndGradientColor;
        }
    }
}
