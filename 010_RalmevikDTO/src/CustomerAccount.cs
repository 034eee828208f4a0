/*
 * Links an account id to the customer's store id and a RewardsSummary.
 */
namespace Ralmevik.DTO
{
    public class CustomerAccount
    {
        public string Id { get; set; }

        public string MyStoreId { get; set; }

        public RewardsSummary Rewards { get; set; }
    }
}
