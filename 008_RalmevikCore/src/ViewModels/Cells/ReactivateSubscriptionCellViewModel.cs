/*
 * A subscription-delivery cell that hands its title, selection state and toggle callback straight
 * to the base class and adds one reactivation-type value.
 */
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ReactivateSubscriptionCellViewModel : BaseSubscriptionDeliverCellViewModel
    {
        public ReactivateSubscriptionCellViewModel(string title, bool isSelected, System.Action<BaseSubscriptionDeliverCellViewModel> toggleCallback)
            : base(title, isSelected, toggleCallback)
        {
        }

        /// <summary>
        /// Only this class can set it, and the constructor leaves it at the enum's default value.
        /// </summary>
        public SorReactivateType SorReactivateType
        {
            get => this._sorReactivateType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => this._sorReactivateType = value;
        }

        private SorReactivateType _sorReactivateType = default(Ralmevik.DTO.Enums.SorReactivateType);
    }
}
