namespace Ralmevik.Core.Constants
{
    /// <summary>The keys list screens give their cell mappings (each key is its own name).</summary>
    public static class CoreConstants
    {
        public static class CellKeys
        {
            public const string ManageMyAccountHeaderCell = nameof(ManageMyAccountHeaderCell);
            public const string MyPerksSummaryCell = nameof(MyPerksSummaryCell);
            public const string MyPertsPersonalizedCell = nameof(MyPertsPersonalizedCell);
            public const string MyPerksEarnHowToCell = nameof(MyPerksEarnHowToCell);
            public const string MyPerksOptInCell = nameof(MyPerksOptInCell);
        }
    }
}
