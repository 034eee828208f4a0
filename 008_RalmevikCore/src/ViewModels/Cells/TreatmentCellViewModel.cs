/*
 * Builds one step of a treatment plan from a Prescription. It chooses the title, the product image
 * and whether add-to-cart is enabled. Its three commands pass the stored Prescription to callbacks
 * supplied by the caller. Toggling flips StepCompleted locally before calling back with the new
 * value, so the checkmark updates before the owner stores the change.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TreatmentCellViewModel : BaseCellViewModel
    {
        private string _titleLabelText;
        private string _estimatedTimeLabelText;
        private string _descriptionText;
        private string _productImageUrl;
        private string _warningLabelText;
        private bool _warningVisible;
        private bool _imageVisible;
        private bool _estimatedTimeVisible;
        private bool _stepCompleted;
        private IMvxAsyncCommand _stepToggledCommand;
        private IMvxAsyncCommand _seeDetailsCommand;
        private IMvxAsyncCommand _addToCartCommand;
        private bool _addToCartEnabled = true;
        private Prescription _treatmentStep;
        /// <summary>
        /// Button labels. They start from localized strings but have public setters.
        /// </summary>
        public string MarkAsDone { get; set; } = Strings.Mark_as_Done;

        public string SeeDetails { get; set; } = Strings.See_Details;

        public string AddToCart { get; set; } = Strings.AddtoCart;
        /// <summary>
        /// The two public delegates get the step back from the See Details and Add to Cart
        /// commands.
        /// </summary>
        public Func<Prescription, Task> _seeDetails;
        public Func<Prescription, Task> _addToCart;
        private Func<Prescription, bool, Task> _onStepToggled;

        public string TitleLabelText
        {
            get => _titleLabelText;
            set => SetProperty(ref _titleLabelText, value);
        }

        public string EstimatedTimeLabelText
        {
            get => _estimatedTimeLabelText;
            set => SetProperty(ref _estimatedTimeLabelText, value);
        }

        public string DescriptionText
        {
            get => _descriptionText;
            set => SetProperty(ref _descriptionText, value);
        }

        public string ProductImageUrl
        {
            get => _productImageUrl;
            set => SetProperty(ref _productImageUrl, value);
        }
        public string WarningLabelText
        {
            get => _warningLabelText;
            set => SetProperty(ref _warningLabelText, value);
        }

        public bool WarningVisible
        {
            get => _warningVisible;
            set => SetProperty(ref _warningVisible, value);
        }

        public bool ImageVisible
        {
            get => _imageVisible;
            set => SetProperty(ref _imageVisible, value);
        }

        public bool EstimatedTimeVisible
        {
            get => _estimatedTimeVisible;
            set => SetProperty(ref _estimatedTimeVisible, value);
        }

        public bool StepCompleted
        {
            get => _stepCompleted;
            set => SetProperty(ref _stepCompleted, value);
        }

        /// <summary>
        /// Derived from _addToCartEnabled each time it is read. An enabled button gets the Primary
        /// style and a disabled one gets Secondary.
        /// </summary>
        public ButtonStyle AddToCartButtonStyle
        {
            get
            {
                if (!_addToCartEnabled)
                {
                    return ButtonStyle.Secondary;
                }

                return ButtonStyle.Primary;
            }
        }

        public ButtonStyle SeeDetailsButtonStyle => ButtonStyle.Secondary;

        public bool AddToCartEnabled
        {
            get => _addToCartEnabled;
            set => SetProperty(ref _addToCartEnabled, value);
        }

        public IMvxAsyncCommand StepToggledCommand =>
            _stepToggledCommand ?? (_stepToggledCommand = new MvxAsyncCommand(OnStepToggled));

        public IMvxAsyncCommand SeeDetailsCommand =>
            _seeDetailsCommand ?? (_seeDetailsCommand = new MvxAsyncCommand(OnSeeDetails));

        /// <summary>
        /// The command can run only while AddToCartEnabled is true. The final false stops
        /// overlapping runs from repeated taps.
        /// </summary>
        public IMvxAsyncCommand AddToCartCommand =>
            _addToCartCommand ?? (_addToCartCommand = new MvxAsyncCommand(OnAddToCart, () =>
                {
                    return AddToCartEnabled;
                },
                false));

        public TreatmentCellViewModel(Prescription treatmentStep, bool isCompleted,
            Func<Prescription, bool, Task> onStepToggled,
            Func<Prescription, Task> seeDetails, Func<Prescription, Task> addToCart)
        {
            _treatmentStep = treatmentStep;
            // A non-blank PrescriptionTitle wins. Otherwise the title comes from the test type.
            // Either source falls back to an empty string when null.
            string waterTestName = !string.IsNullOrWhiteSpace(treatmentStep.PrescriptionTitle) ? (treatmentStep.PrescriptionTitle ?? "") : (treatmentStep.WaterTestType.ToTitle()??"");
            // With a reading, the title gets the value and the upper-cased unit appended, in the
            // form "<name>: 7.2 <UNIT>". Without a reading, only the name is shown.
            TitleLabelText = treatmentStep.WaterTestValue.HasValue
                ? $"{waterTestName}: {treatmentStep.WaterTestValue} {WaterTestHelper.GetWaterTestUnit(treatmentStep.WaterTestType).ToUpper()}"
                : waterTestName;
            DescriptionText = treatmentStep.PrescriptionSummary;
            // Picks the image that matches the preferred product form. Any priority not listed
            // falls back to the liquid image.
            switch (treatmentStep.ProductFormPriority)
            {
                case PrescriptionImagePriority.Liquid:
                    ProductImageUrl = treatmentStep.LiquidImageUrl;
                    break;
                case PrescriptionImagePriority.Solid:
                    ProductImageUrl = treatmentStep.SolidImageUrl;
                    break;
                case PrescriptionImagePriority.Tabs:
                    ProductImageUrl = treatmentStep.TabsImageUrl;
                    break;
                default:
                    ProductImageUrl = treatmentStep.LiquidImageUrl;
                    break;
            }

            // The warning text is stored, but WarningVisible is set to false below, so the warning
            // starts hidden.
            WarningLabelText = treatmentStep.WarningTextLiquid;
            _seeDetails = seeDetails;
            StepCompleted = isCompleted;
            EstimatedTimeVisible = false;
            WarningVisible = false;
            // The image is shown only when the chosen URL is not null or blank, so a missing image
            // for the preferred form hides the image area.
            ImageVisible = !string.IsNullOrWhiteSpace(ProductImageUrl);
            _onStepToggled = onStepToggled;
            _addToCart = addToCart;
            // Enabled only when Products exists and at least one product can be bought outside the
            // store. A null list, an empty list or a list of only in-store items disables it.
            AddToCartEnabled = treatmentStep.Products != null && !(treatmentStep.Products.Where(x => !x.IsInStoreOnly()).Count() < 1);
        }

        /// <summary>
        /// The flag flips before the callback runs, so the owner gets the new state. For example,
        /// an incomplete step passes true. The onStepToggled delegate must be supplied, because it
        /// is invoked without a null check.
        /// </summary>
        private Task OnStepToggled()
        {
            StepCompleted = !StepCompleted;
            return _onStepToggled.Invoke(_treatmentStep, StepCompleted);
        }

        private Task OnSeeDetails()
        {
            return _seeDetails(_treatmentStep);
        }

        private Task OnAddToCart()
        {
            return _addToCart(_treatmentStep);
        }
    }
}
