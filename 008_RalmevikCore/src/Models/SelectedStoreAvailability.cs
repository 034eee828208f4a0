/*
 * Immutable pairing of a store with whether it is available today, which defaults to false when
 * omitted.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models
{
    public class SelectedStoreAvailability
    {
        public readonly Store Store;
        public readonly bool IsAvailableToday;

        public SelectedStoreAvailability(Store store, bool isAvailableToday = false)
        {
            Store = store;
            IsAvailableToday = isAvailableToday;
        }
    }
}
