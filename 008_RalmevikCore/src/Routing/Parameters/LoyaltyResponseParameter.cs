/*
 * Wraps one LoyaltyResponse in a property that simply reads and writes its backing field.
 */
using Ralmevik.DTO;
using MvvmCross;
using MvvmCross.Navigation;

namespace Ralmevik.Core.Routing.Parameters;

public class LoyaltyResponseParameter
{
    LoyaltyResponse _loyaltyResponse;
    public LoyaltyResponse LoyaltyResponse
    {
        get => _loyaltyResponse;
        set => _loyaltyResponse = value;
    }
}
