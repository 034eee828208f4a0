namespace Ralmevik.Core.Enumerations
{
    /// <summary>
    /// Why the membership terms are shown: subscribing and joining ask the shopper to accept them.
    /// </summary>
    public enum MembershipConditionType
    {
        Terms,
        Subscribe,
        Join,
    }
}
