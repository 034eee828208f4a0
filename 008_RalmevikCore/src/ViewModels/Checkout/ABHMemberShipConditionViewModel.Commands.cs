using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Checkout
{
	/// <summary>
	/// Construction and the command handlers of the membership-conditions dialog: accepting closes
	/// it with true, dismissing or closing it closes it with false.
	/// </summary>
	public partial class ABHMemberShipConditionViewModel
	{
		public ABHMemberShipConditionViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
		{
		}

		private Task OnUpdate() => NavigationService.Close(this, true);

		private Task OnDismiss() => NavigationService.Close(this, false);

		private Task OnClosed() => NavigationService.Close(this, false);
	}
}
