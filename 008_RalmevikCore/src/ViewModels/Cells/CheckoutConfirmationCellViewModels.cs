using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The confirmation's delivery contact: name, address and phone; tapping it edits delivery.
    /// </summary>
    public class ConfirmationAddressCellViewModel : BaseCellViewModel
    {
        public string Name { get; private set; }
        public string Address { get; private set; }
        public string Phone { get; private set; }
        public IMvxAsyncCommand EditCommand { get; private set; }

        public void Prepare((string name, string address, string phone, Func<Task> onEdit) details)
        {
            Name = details.name;
            Address = details.address;
            Phone = details.phone;
            EditCommand = new MvxAsyncCommand(details.onEdit ?? (() => Task.CompletedTask));
            RaiseAllPropertiesChanged();
        }
    }

    /// <summary>
    /// The confirmation's payment line.
    /// </summary>
    public class ConfirmationPaymentCellViewModel : BaseCellViewModel
    {
        public string PaymentMethod { get; private set; }

        public void Prepare(string paymentMethod)
        {
            PaymentMethod = paymentMethod;
            RaisePropertyChanged(() => PaymentMethod);
        }
    }

    /// <summary>
    /// A text alert on the confirmation.
    /// </summary>
    public class ConfirmationAlertCellViewModel : BaseCellViewModel
    {
        public ConfirmationAlertCellViewModel(string text) { Text = text; }

        public string Text { get; }
    }

    /// <summary>
    /// The rewards the order is estimated to earn.
    /// </summary>
    public class ConfirmationEstimatedRewardCellViewModel : BaseCellViewModel
    {
        public string EstimatedReward { get; private set; }

        public void Prepare(string estimatedReward)
        {
            EstimatedReward = estimatedReward;
            RaisePropertyChanged(() => EstimatedReward);
        }
    }

    /// <summary>
    /// One ordered line on the confirmation: name, price, quantity, image, its water-test keys
    /// and the rewards it earned.
    /// </summary>
    public class OrderSummaryCellViewModel : BaseCellViewModel
    {
        public string Name { get; private set; }
        public double Price { get; private set; }
        public decimal Quantity { get; private set; }
        public string ImageName { get; private set; }
        public List<string> WaterTestKeys { get; private set; }
        public bool Bpg { get; private set; }
        public List<(string name, double? amount)> Rewards { get; private set; }
        public List<string> ProductCodes { get; private set; }
        public Checkout.TestResultType Type { get; private set; }

        public void Prepare((string name, double price, decimal quantity, string imageName, List<string> waterTestKeys, bool bpg,
            List<(string name, double? amount)> rewards, List<string> productCodes, Checkout.TestResultType type) line)
        {
            (Name, Price, Quantity, ImageName, WaterTestKeys, Bpg, Rewards, ProductCodes, Type) = line;
            RaiseAllPropertiesChanged();
        }
    }
}
