/*
 * Callbacks for a Mark2 connection: exception changes, received results, and asking the user to
 * run a test.
 */
using Ralmevik.DTO;

namespace Ralmevik.Core.Interfaces
{
	public interface IMark2ConnectStatusHandler
	{
		void OnExceptionChanged(AccuBlueServiceException exception);
		bool OnResultsReceived(AccuBlueResult result);
		bool AskUserToRuntest(Device device);
	}
}
