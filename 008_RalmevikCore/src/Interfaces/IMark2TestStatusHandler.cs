/*
 * A single asynchronous callback, raised when a Mark2 test becomes available.
 */
using System.Threading.Tasks;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.Interfaces
{
	public interface IMark2TestStatusHandler
	{
        Task OnTestAvailable();
    }
}
