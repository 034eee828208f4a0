using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The product picture at the top of the modify-subscription dialog.
    /// </summary>
    public class SubscriptionDetailsCellViewModel : MarginCellViewModel
    {
        public int ImageHeight { get; set; }

        public int ImageWidth { get; set; }
    }

    /// <summary>
    /// The basket line being changed: its name, quantity and the intervals it may repeat at.
    /// </summary>
    public class SubscriptionDescriptionCellViewModel : MarginCellViewModel
    {
        public ProductItem ProductItem { get; set; }

        public List<FrequencyInterval> AvailableFrequencies { get; set; }

        public string ProductName => ProductItem?.ProductName;

        public decimal Quantity => ProductItem?.Quantity ?? 0;
    }

    /// <summary>
    /// The deliver-once option; Days is how many days away the delivery is.
    /// </summary>
    public class SubscriptionDeliverOneTimeCellViewModel : BaseSubscriptionDeliverCellViewModel
    {
        private int _days;

        public SubscriptionDeliverOneTimeCellViewModel() : base(null, false, null) { }

        public int Days { get => _days; set => SetProperty(ref _days, value); }

        public IMvxAsyncCommand ContinueCommand { get; set; }

        public List<FrequencyInterval> AvailableFrequencies { get; set; }
    }

    /// <summary>
    /// A page of delivery options; SelectedCellViewModel is the option shown as chosen.
    /// </summary>
    public class SubscriptionDeliverPageViewModel
    {
        public ICellViewModel SelectedCellViewModel { get; set; }
    }
}
